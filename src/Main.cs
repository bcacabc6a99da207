/*
 * A multi-document notepad form that lives in the tray and is toggled by a system-wide hotkey.
 * Init reads the executable's .config XML into Globals.AppCfg, then LoadDocs builds one tab, one
 * Docs menu item and one sfContent entry per DocsNew entry, and the start document is loaded into
 * the single shared text box. Leaving a tab saves its text and scroll line through WriteData, and
 * entering one loads through ReadData. SettingsSaving writes the current document and all settings
 * back into the same config file. It runs on close and before the documents dialog. IsInit
 * silences the tab events until Init has finished, and IsChild blocks hiding while a child window
 * is being handled.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Share;

namespace SFNotepad
{
	/// <summary>
	/// SFNoptepad 记忆本
	/// </summary>
	public class Main : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuStrip	mainMenu;
		private System.Windows.Forms.StatusStrip	statusBar;
		private System.Windows.Forms.TabControl	tabctrlCatalog;
		/// <summary>
		/// The designer's text box; Init stores the same instance in txtCtrl, so edits made through
		/// either name hit one control.
		/// </summary>
		private System.Windows.Forms.TextBox	txtBox;
		private System.Windows.Forms.ToolStripMenuItem	menuFiles;
		private System.Windows.Forms.ToolStripMenuItem	menuEdit;
		private System.Windows.Forms.ToolStripMenuItem	menuControl;
		private System.Windows.Forms.ToolStripMenuItem	menuTools;
		private System.Windows.Forms.ToolStripMenuItem	menuFormat;
		private System.Windows.Forms.ToolStripMenuItem	menuItemTop;
		private System.Windows.Forms.ToolStripMenuItem	menuItemDocs;
		/// <summary>
		/// Shown by SetWindow(1) and hidden by SetWindow(2), so it is only in the tray while the
		/// window is visible.
		/// </summary>
		private System.Windows.Forms.NotifyIcon	notifyIcon1;
		private System.Windows.Forms.ContextMenuStrip	contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem	menuNotifyShow;
		private System.Windows.Forms.ToolStripMenuItem	menuNotifyHide;
		private System.Windows.Forms.ToolStripSeparator	toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem	menuNotifyExit;
		private System.Windows.Forms.ToolStripMenuItem	menuExit;
		private System.Windows.Forms.ToolStripMenuItem	menuItemStartup;
		private System.Windows.Forms.ToolStripMenuItem	menuItemStartupHide;
		private System.Windows.Forms.ToolStripSeparator	toolStripSeparator3;
		private System.Windows.Forms.ToolStripSeparator	toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem	menuItemImport;
		private System.Windows.Forms.ToolStripMenuItem	menuItemExport;
		private System.Windows.Forms.ToolStripMenuItem	menuItemConfig;
		private System.Windows.Forms.ToolStripMenuItem	menuItemBkDocs;
		private System.Windows.Forms.ToolStripMenuItem	menuItemPrint;
		private System.Windows.Forms.ToolStripMenuItem	menuItemFind;
		private System.Windows.Forms.ToolStripMenuItem	menuItemFinding;
		private System.Windows.Forms.ToolStripSeparator	toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem	menuItemSelAll;
		private System.Windows.Forms.ToolStripMenuItem	menuItemDateTime;
		private System.Windows.Forms.ToolStripMenuItem	menuItemFont;
		private System.Windows.Forms.ToolStripMenuItem	menuItemBack;
		private System.Windows.Forms.ToolStripMenuItem	menuItemWordWrap;
		private System.Windows.Forms.ToolStripMenuItem	menuDocs;
		private System.Windows.Forms.ToolStripSeparator	toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem	menuItemMemory;
		private System.Windows.Forms.ToolStripMenuItem	menuAbout;
		private System.Windows.Forms.ToolStripSeparator	toolStripSeparator7;
		private System.Windows.Forms.ToolStripSeparator	toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem	menuItemDocsList;
		private System.Windows.Forms.SaveFileDialog	saveFileDialog1;
		private System.Windows.Forms.OpenFileDialog	openFileDialog1;
		private System.Windows.Forms.ToolStripMenuItem	menuItemHide;

		#region 自定义变量
		
        /// <summary>
        /// RegisterHotKey returns 0 on failure, which RegKey checks; WndProc calls it with KEY as
        /// both the hotkey id and the virtual key.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int RegisterHotKey(IntPtr hwnd, int id, int fsModifiers, int vk);
        [DllImport("user32.dll")]
        private static extern int UnregisterHotKey(IntPtr hwnd, int id);

        /// <summary>
        /// Used by ReadData with EM_LINESCROLL to scroll the loaded document down by its stored
        /// MarkPoint lines.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);
		/// <summary>
		/// WriteData calls this with bar 1, the vertical bar, to capture the current scroll line as
		/// the document's MarkPoint.
		/// </summary>
		[DllImport("user32")]
		public static extern int	GetScrollPos(IntPtr hwnd,int nBar);
		[DllImport("user32")]
		private static extern int	SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);
		[DllImport("user32")]
		public static extern int	GetScrollRange(IntPtr hwnd, int nBar, ref int nMin, ref int nMax);

		/// <summary>
		/// Window messages that WndProc acts on after the base class has processed them.
		/// </summary>
		private const int WM_HOTKEY = 0x0312;
		private const int WM_CREATE = 0x1; 
		private const int WM_DESTROY = 0x2; 

		/// <summary>
		/// Modifier flags in the form RegisterHotKey expects; MOD_ALT is the default for FUN_KEY.
		/// </summary>
		private const int MOD_ALT = 0x1; 
		private const int MOD_CONTROL = 0x2; 
		private const int MOD_SHIFT = 0x4; 
		/// <summary>
		/// Virtual-key codes; VK_X is the default for KEY, matching the "ALT,X" fallback in Init.
		/// </summary>
		private const int VK_SPACE = 32; 
		private const int VK_X = 88; 
		private const int VK_Z = 90;
		/// <summary>
		/// WM_VSCROLL，EM_LINESCROLL 值
		/// msg = EM_LINESCROLL, wp = 0, lp = line to scroll (±) 
		/// msg = WM_VSCROLL, wp = SB_THUMBPOSITION, lp = 0
		/// </summary>
		public const int EM_LINESCROLL = 0x00B6;
		public const int WM_VSCROLL = 0x0115;

		/// <summary>
		/// Holds the real window bounds while Init parks the form at zero size off-screen;
		/// Main_Shown restores Size and Location from it.
		/// </summary>
		private Rectangle rectTemp;
		/// <summary>
		/// Modifier mask passed to RegisterHotKey, replaced in Init from the first part of the
		/// HotKey setting.
		/// </summary>
		private int FUN_KEY = MOD_ALT; 
		/// <summary>
		/// Virtual-key code of the hotkey, parsed from the Keys enum name in Init. It also serves
		/// as the hotkey id, so WM_HOTKEY's wParam is compared against it.
		/// </summary>
		private int KEY = VK_X;
		/// <summary>
		/// True until the end of Init, so the tab Selecting and Deselecting handlers do nothing
		/// while LoadDocs and ReadData set up the first tabs.
		/// </summary>
		private bool IsInit = true;
		/// <summary>
		/// True while a child window is being opened or handled; SetWindow ignores hide requests
		/// (type 2) while it is set.
		/// </summary>
		private bool IsChild = false;
		/// <summary>
		/// Per-document record. Element i matches tab page i and Globals.AppCfg.DocsNew[i]. It is a
		/// struct, so changes must go through the array index; a foreach variable is only a copy.
		/// </summary>
		private struct SFContent 
		{
			private int		_id;
			private string	_title;
			private string	_filePath;
			/// <summary>
			/// Count of lines passed to EM_LINESCROLL when the document is loaded, and taken from
			/// the vertical scroll position when it is saved with changeMark set.
			/// </summary>
			private int		_markPoint;
			/// <summary>
			/// A value of 1 marks a locked document, which ReadData refuses to show, WriteData
			/// refuses to save, and the Docs menu refuses to select.
			/// </summary>
			private int		_encrypt;
			///<summary>
			/// 文档编号
			///</summary>
			public int ID 
			{		
				get {return _id;}
				set	{_id = value;}
			}
			///<summary>
			/// 文档题目
			///</summary>
			public string Title 
			{		
				get {return _title;}
				set	{_title = value;}
			}
			///<summary>
			/// 文档路径
			///</summary>
			public string	FilePath 
			{		
				get {return _filePath;}
				set	{_filePath = value;}
			}
			///<summary>
			/// 文档中断点
			///</summary>
			public int	MarkPoint 
			{		
				get {return _markPoint;}
				set	{_markPoint = value;}
			}
			///<summary>
			/// 文档是否加密
			///</summary>
			public int	Encrypt 
			{		
				get {return _encrypt;}
				set	{_encrypt = value;}
			}
		}
		/// <summary>
		/// Rebuilt by LoadDocs whenever the document list is reloaded; SettingsSaving indexes it by
		/// tab index and by DocsNew position.
		/// </summary>
		private SFContent[] sfContent;
		/// <summary>
		/// Wraps txtBox; GetTextBox hands back that same control, which becomes txtCtrl.
		/// </summary>
		private TextContent<TextBox> txtContent;
		private System.Windows.Forms.TextBox txtCtrl;
		/// <summary>
		/// Created once in Init and reused for every search; its FindEventHandler event calls
		/// finder_FindEventHandler.
		/// </summary>
		private Finder finder;
		#endregion

		#region 自动生成代码
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripMenuItem menuItemToolsList;
		private System.Windows.Forms.ToolStripMenuItem menuItemTran;
		private System.Windows.Forms.ToolStripTextBox menuCtrlTran;
		private System.Windows.Forms.ToolStripStatusLabel statusLabMsg;
		private System.Windows.Forms.ToolStripStatusLabel statusLabInfo;
		private System.Windows.Forms.ToolStripMenuItem menuHide;
		#endregion

		/// <summary>
		/// InitializeComponent must run first because Init reads and changes the designer's
		/// controls.
		/// </summary>
		public Main()
		{
			InitializeComponent();
			Init();
		}

		#region tabctrlCatalog
		/// <summary>
		/// 标签的选择正在改变
		/// </summary>
		private void tabctrlCatalog_Selecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
		{
			// Loads the document at SelectedIndex. Setting SelectedIndex in code also reaches this
			// handler once IsInit is false.
			if(tabctrlCatalog.SelectedIndex == -1 || IsInit) return;
			ReadData(tabctrlCatalog.SelectedIndex);
		}
		/// <summary>
		/// 标签的选择正在取消
		/// </summary>
		private void tabctrlCatalog_Deselecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
		{
			// Saves the tab being left, including its scroll mark, before the next tab's text
			// replaces the editor contents.
			if(tabctrlCatalog.SelectedIndex == -1 || IsInit) return;
			WriteData(true);
		}
		#endregion

		#region Form 事件
		/// <summary>
		/// 程序关闭
		/// </summary>
		private void Main_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// A Windows shutdown skips the confirmation so the session end is not held up; the
			// settings are still saved below.
			if(e.CloseReason != CloseReason.WindowsShutDown)
			{
				if(XMsgBox.Question(string.Format("是否确认退出程序?\r\n{0}",e.CloseReason)) != DialogResult.Yes)
				{
					e.Cancel = true;
					return;
				}
			}
			// Runs only once the close is confirmed, so a cancelled close writes nothing.
			SettingsSaving();
		}
		/// <summary>
		/// 开机启动
		/// </summary>
		private void menuItemStartup_Click(object sender, System.EventArgs e)
		{
			// The registry Run entry is changed right away rather than at exit.
			menuItemStartup.Checked = !menuItemStartup.Checked;
			SetStartup(menuItemStartup.Checked);
		}
		/// <summary>
		/// 开机只在任务栏显示
		/// </summary>
		private void menuItemStartupHide_Click(object sender, System.EventArgs e)
		{
			// Only the check mark changes here; SettingsSaving stores it, and on the next start
			// Main_Shown reads it to decide whether to show the window.
			menuItemStartupHide.Checked = !menuItemStartupHide.Checked;
		}
		/// <summary>
		/// 记事本前端显示
		/// </summary>
		private void menuItemTop_Click(object sender, System.EventArgs e)
		{
			// The check mark follows TopMost rather than being toggled separately, so the two
			// cannot drift apart.
			this.TopMost = !this.TopMost;
			this.menuItemTop.Checked = this.TopMost;
		}
		/// <summary>
		/// 文档设置
		/// </summary>
		private void menuItemDocs_Click(object sender, System.EventArgs e)
		{
			// IsChild stops Escape or the hotkey from hiding the main window while the modal
			// dialog is up. SettingsSaving writes the current document and the config file before
			// the dialog opens.
			IsChild = true;
			SettingsSaving();
			Docs fm = new Docs();
			fm.ShowDialog(this);
			IsChild = false;
			// When the dialog reports a change, the tabs, Docs menu and sfContent are rebuilt from
			// DocsNew and the selected document is reloaded.
			if(fm.IsRefresh)
			{
				LoadDocs();
				// LoadDocs can leave no tab selected, so ReadData is called only for a valid
				// index.
				if(tabctrlCatalog.TabPages.Count > 0 && tabctrlCatalog.SelectedIndex >= 0 )ReadData(tabctrlCatalog.SelectedIndex);
			}
		}
		/// <summary>
		/// 任务栏图标 單機
		/// </summary>
		private void notifyIcon1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only the left button shows the window; the right button opens the tray context menu
			// set up by the designer.
			if(e.Button == MouseButtons.Left) SetWindow(1);
		}
		/// <summary>
		/// 退出
		/// </summary>
		private void menuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// 显示窗口
		/// </summary>
		private void menuNotifyShow_Click(object sender, System.EventArgs e)
		{
			SetWindow(1);
		}
		/// <summary>
		/// 隐藏窗口
		/// </summary>
		private void menuNotifyHide_Click(object sender, System.EventArgs e)
		{
			SetWindow(2);
		}
		/// <summary>
		/// 退出程序
		/// </summary>
		private void menuNotifyExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// 窗口已显示
		/// </summary>
		private void Main_Shown(object sender, System.EventArgs e)
		{
			// The window is hidden first and its real size and place are restored while hidden. It
			// is shown again only when StartupHide is off.
			// It runs once: Mono raises Shown again each time the hidden window is shown.
			this.Shown -= new System.EventHandler(this.Main_Shown);
			SetWindow(2);
			Size = rectTemp.Size;
			Location = rectTemp.Location;
			if(!Globals.AppCfg.StartupHide)
			{
				SetWindow(1);
			}
			// Focus is set after the possible SetWindow(1), so typing goes straight into the
			// editor.
			if(txtCtrl != null) txtCtrl.Focus();
		}
		/// <summary>
		/// 关于
		/// </summary>
		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			// IsChild keeps the main window from being hidden while the About dialog is modal.
			IsChild = true;
			About fm = new About();
			fm.ShowDialog(this);
			IsChild = false;
		}
		/// <summary>
		/// 文档列表选择
		/// </summary>
		private void menuItemDocsList_Click(object sender, System.EventArgs e)
		{
			// The menu item is matched back to its document by title through GetDocIdx, so with
			// duplicate titles the first one wins.
			ToolStripMenuItem tsm = (ToolStripMenuItem)sender;
			int idx = GetDocIdx(tsm.Text);
			// Locked documents are refused here, before the tab changes, so no Deselecting save or
			// Selecting load takes place.
			if(sfContent[idx].Encrypt == 1)
			{
				XMsgBox.Info("不能操作当前文档.");
				return;
			}
			// Assigning SelectedIndex raises Deselecting and Selecting, which save the old
			// document and load this one.
			tabctrlCatalog.SelectedIndex = idx;
		}
		/// <summary>
		/// 导出当前文件
		/// </summary>
		private void menuItemExport_Click(object sender, System.EventArgs e)
		{
			// With no tab selected there is no document title to offer, so nothing is exported.
			if(tabctrlCatalog.SelectedIndex == -1) return;
			saveFileDialog1.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
			// The document title is offered as the default file name.
			saveFileDialog1.FileName = sfContent[tabctrlCatalog.SelectedIndex].Title;
			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Exports the editor text as it stands, including edits not yet written to the
				// document's own file.
				if(saveFileDialog1.FileName != string.Empty)XFileIO.WriteData(saveFileDialog1.FileName,txtCtrl.Text);
			}
		}
		/// <summary>
		/// 导入文件
		/// </summary>
		private void menuItemImport_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
			openFileDialog1.FileName = string.Empty;
			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				if(openFileDialog1.FileName != string.Empty)
				{
					// Only the editor text is replaced. The document file is written later by
					// WriteData, on a tab switch, on close, or on each change when Memory is on.
					if(XMsgBox.Question("将会覆盖当前文档内容.是否继续?") == DialogResult.Yes)
						txtCtrl.Text = XFileIO.ReadData(openFileDialog1.FileName);
				}
			}
		}
		/// <summary>
		/// 备份配置文件
		/// </summary>
		private void menuItemConfig_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The backup name is the running module's file name plus ".config" inside
				// Globals.DocsBUDir, copied from the executable's own config. Any error shows a
				// warning and is appended to Globals.AppLog.
				string BakConfigPath = Globals.DocsBUDir + Process.GetCurrentProcess().MainModule.ModuleName + ".config";
				if(!Directory.Exists(Globals.DocsBUDir)) Directory.CreateDirectory(Globals.DocsBUDir);
				// An existing backup is deleted and replaced on Yes; any other answer returns
				// without copying.
				if(File.Exists(BakConfigPath))
				{
					if(XMsgBox.Question("配置备份文件已存在.是否需要覆盖?") == DialogResult.Yes)
					{
						File.Delete(BakConfigPath);
					}
					else
					{
						return;
					}
				}
				File.Copy(Application.ExecutablePath + ".config", BakConfigPath);
				XMsgBox.Info("备份完成!");
			}
			catch(Exception ex)
			{
				string doc_msg = "备份失败!";
				XMsgBox.Warning(doc_msg);
				Globals.AppLog = doc_msg + ex.Message;
				return;
			}
		}
		/// <summary>
		/// 备份文档
		/// </summary>
		private void menuItemBkDocs_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!Directory.Exists(Globals.DocsBUDir))
					Directory.CreateDirectory(Globals.DocsBUDir);
				// Each document is copied from its Globals.DocFilePath location to its
				// Globals.DocsBUPath name, both formatted with the title.
				foreach(SFContent docx in sfContent)
				{
					if(File.Exists(string.Format(Globals.DocsBUPath,docx.Title)))
					{
						// Yes overwrites this backup, No skips this document, and Cancel leaves
						// the loop; the completion message follows in every case.
						DialogResult dr = MessageBox.Show(string.Format("文档备份文件 [{0}] 已存在.是否需要覆盖?",docx.Title),"询问",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
						if(dr == DialogResult.Yes)
						{
							File.Delete(string.Format(Globals.DocsBUPath,docx.Title));
						}
						else if(dr == DialogResult.No)
						{
							continue;
						}
						else if(dr == DialogResult.Cancel)
						{
							break;
						}
					}
					// An exception on any document jumps to the catch block, so documents after it
					// are not copied.
					File.Copy(string.Format(Globals.DocFilePath,docx.Title), string.Format(Globals.DocsBUPath,docx.Title));
				}
				XMsgBox.Info("备份完成!");
			}
			catch(Exception ex)
			{
				string doc_msg = "备份失败!";
				XMsgBox.Warning(doc_msg);
				Globals.AppLog = doc_msg + ex.Message;
				return;
			}
		}
		/// <summary>
		/// 隐藏窗口
		/// </summary>
		private void menuItemHide_Click(object sender, System.EventArgs e)
		{
			SetWindow(2);
		}
		/// <summary>
		/// 打印
		/// </summary>
		private void menuItemPrint_Click(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// 字体设置
		/// </summary>
		private void menuItemFont_Click(object sender, System.EventArgs e)
		{
			// The dialog starts from the editor's current font and color. SettingsSaving stores
			// the choice in the config file.
			FontDialog FontDialog1 = new FontDialog(); 
			FontDialog1.ShowColor = true;
			FontDialog1.Font = txtCtrl.Font;
			FontDialog1.Color = txtCtrl.ForeColor;
			if(FontDialog1.ShowDialog() == DialogResult.OK)
			{
				txtCtrl.Font = FontDialog1.Font;
				txtCtrl.ForeColor = FontDialog1.Color;
			}
		}
		/// <summary>
		/// 背景设置
		/// </summary>
		private void menuItemBack_Click(object sender, System.EventArgs e)
		{
			ColorDialog ColorDialog1 =new ColorDialog();
			ColorDialog1.Color = txtCtrl.BackColor;
			if(ColorDialog1.ShowDialog() == DialogResult.OK)
			{
				txtCtrl.BackColor = ColorDialog1.Color;
			}
		}
		/// <summary>
		/// 自动换行
		/// </summary>
		private void menuItemWordWrap_Click(object sender, System.EventArgs e)
		{
			// The check mark follows the control's actual WordWrap value, which Init also relies
			// on when it calls this handler.
			txtCtrl.WordWrap = !txtCtrl.WordWrap; 
			menuItemWordWrap.Checked = txtCtrl.WordWrap;
		}
		/// <summary>
		/// 实时记忆
		/// </summary>
		private void menuItemMemory_Click(object sender, System.EventArgs e)
		{
			// txtCtrl_TextChanged reads this flag on every text change.
			Globals.AppCfg.Memory = !Globals.AppCfg.Memory;
			menuItemMemory.Checked = Globals.AppCfg.Memory; 
		}
		/// <summary>
		/// 实时记忆
		/// </summary>
		private void txtCtrl_TextChanged(object sender, System.EventArgs e)
		{
			// WriteData(false) saves the file without updating MarkPoint. This runs on every
			// keystroke while Memory is on, and clearing all text triggers WriteData's empty-data
			// prompt right away.
			if(Globals.AppCfg.Memory) WriteData(false);
		}
		/// <summary>
		/// 全选
		/// </summary>
		private void menuItemSelAll_Click(object sender, System.EventArgs e)
		{
			txtCtrl.SelectAll();
		}
		/// <summary>
		/// 时间/日期
		/// </summary>
		private void menuItemDateTime_Click(object sender, System.EventArgs e)
		{
			string text, left, right;
			int iStart, iEnd;
			text = txtCtrl.Text;
			iStart = txtCtrl.SelectionStart;
			// The selection from iStart to iEnd is replaced. For "abcdef" with start 2 and
			// length 2, "cd" is replaced and the result is "ab" + time + "ef".
			iEnd = txtCtrl.SelectionLength + txtCtrl.SelectionStart;
			left = text.Substring(0, iStart);
			right = text.Substring(iEnd, text.Length - iEnd);
			// DateTime.Now is formatted with the current culture through its default ToString.
			txtCtrl.Text = left + System.DateTime.Now + right;
			// Now is read a second time only for its length, so the caret lands just after the
			// inserted text.
			txtCtrl.SelectionStart = iStart + System.DateTime.Now.ToString().Length;
		}
		/// <summary>
		/// 查找...
		/// </summary>
		private void menuItemFind_Click(object sender, System.EventArgs e)
		{
			// Type 0 opens the find window, seeded with any selected text.
			Finder(0);
		}
		/// <summary>
		/// 继续查找
		/// </summary>
		private void menuItemFinding_Click(object sender, System.EventArgs e)
		{
			// Type 1 searches again directly when there is search text, and otherwise opens the
			// find window.
			Finder(1);
		}
		/// <summary>
		/// 工具列表选择
		/// </summary>
		private void menuItemToolsList_Click(object sender, System.EventArgs e)
		{
			ToolStripItem tsl = (ToolStripItem)sender;
			// ToolTipText holds the command from the Tools config entry, and Process.Start
			// launches it.
			Process.Start(tsl.ToolTipText);
		}
		/// <summary>
		/// 拖放文件
		/// </summary>
		private void txtBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) 
		{
			bool bDir = e.Data.GetDataPresent(DataFormats.FileDrop);
			if(bDir)
			{
				// Only the first dropped file is used. It is read with Encoding.Default, and only
				// the editor text is replaced until the next save.
				string cFilename = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
				if(DialogResult.Yes != XMsgBox.Question(string.Format("是否需要打开\r\n{0}\r\n文件并且清除当前数据?",cFilename)))
				{
					return;
				}
				txtCtrl.Text = XFileIO.ReadData(cFilename, System.Text.Encoding.Default);
			}
			// The effect is All only when file data was present.
			e.Effect = bDir ? DragDropEffects.All : DragDropEffects.None; 
		}
		/// <summary>
		/// 拖放之前
		/// </summary>
		private void txtBox_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) 
		{
			// Only file drops show the copy cursor; anything else is refused.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}
		/// <summary>
		/// 拖放离开
		/// </summary>
		private void txtBox_DragLeave(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// 拖放中
		/// </summary>
		private void txtBox_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
		}
		/// <summary>
		/// 透明度设置
		/// </summary>
		private void menuItemTran_DropDownClosed(object sender, System.EventArgs e)
		{
			// An empty field or "00" is reset to "0" and returns before Opacity is touched, so the
			// previous opacity stays.
			if(menuCtrlTran.Text.Trim() == string.Empty || menuCtrlTran.Text.Trim() == "00")
			{
				menuCtrlTran.Text = "0";
				return;
			}
			if(ShareData.IsNumeric(menuCtrlTran.Text.Trim()))
			{
				// The field is a transparency percentage. For example, "30" gives Opacity 1 -
				// 30/100 = 0.7, and "5" gives 0.95.
				Opacity = 1 - (Convert.ToDouble(menuCtrlTran.Text.Trim())/100);
			}
		}
		/// <summary>
		/// 文本框状态改变
		/// </summary>
		private void txtBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clicking moves the caret, so the line and column shown are refreshed.
			UpdateStatusBar();
		}
		/// <summary>
		/// 文本框状态改变
		/// </summary>
		private void txtBox_TextChanged(object sender, System.EventArgs e)
		{
			// Typing moves the caret too, so the status bar is refreshed on each change.
			UpdateStatusBar();
		}
		/// <summary>
		/// 透明度菜单的控制
		/// </summary>
		private void menuCtrlTran_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Any typed character outside '0' to '9', Backspace aside, is replaced by '0'. MaxLength 2
			// keeps the value between 0 and 99.
			if((e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar != (char)Keys.Back)
			{
				e.KeyChar = (char)48;
			}
		}
		#endregion

		#region 自定义方法
		/// <summary>
		/// 初始化
		/// </summary>
		private bool Init()
		{
			#region 初始化查找对象
			// FindText starts empty, so F3 before any search opens the find window instead of
			// searching.
			finder = new Finder();
			finder.FindText = string.Empty;
			finder.FindEventHandler += new Finder.EventHandler(finder_FindEventHandler);
			#endregion

			#region 初始化自定义TextBox类
			//初始化自定义TextBox类
			txtContent = new TextContent<TextBox>(txtBox);
			// txtCtrl is the same control as txtBox, so the later code works on the designer's
			// text box.
			txtCtrl = txtContent.GetTextBox();
			// A second TextChanged handler, alongside txtBox_TextChanged, drives real-time saving
			// when Memory is on.
			txtCtrl.TextChanged += new System.EventHandler(this.txtCtrl_TextChanged);
			#endregion

			#region 初始化设置
			string[] hot_key_sub;
			try
			{
				// With XmlResolver set to null, no external DTDs or entities are fetched while the
				// config loads.
				XmlDocument xml_doc = new XmlDocument();
				xml_doc.XmlResolver = null;
				xml_doc.Load(Application.ExecutablePath + ".config"); 
				// Each child element under SFNotepad.Settings is matched by name and unknown names
				// are ignored. A missing node, missing attribute or bad value throws, skips all
				// later settings, and only logs the message.
				XmlNodeList xml_node_list = xml_doc.SelectSingleNode("/configuration/SFNotepad.Settings").ChildNodes;
				foreach (XmlNode node in xml_node_list)
				{ 
					switch(node.Name)
					{
						// The window bounds come from four integer attributes: x, y, width and
						// height.
						case "Rect"	:{Globals.AppCfg.Rect			= new Rectangle(Convert.ToInt32(node.Attributes["x"].Value),Convert.ToInt32(node.Attributes["y"].Value),Convert.ToInt32(node.Attributes["width"].Value),Convert.ToInt32(node.Attributes["height"].Value));break;}
						case "DocsNew"	:
						{
							// Each attribute of DocsNew is one document entry, taken in attribute
							// order, in the same form as LoadDocs's default entry.
							foreach (XmlAttribute doc in node.Attributes) 
							{
								Globals.AppCfg.DocsNew.Add(doc.Value); 
							}
							break;
						}
						// An empty StartupDoc value is read as 0, the first document.
						case "StartupDoc"	:{Globals.AppCfg.StartupDoc	= Convert.ToInt32(node.Attributes["value"].Value == string.Empty?"0":node.Attributes["value"].Value);					break;}
						case "IsTop"		:{Globals.AppCfg.IsTop		= Convert.ToBoolean(node.Attributes["value"].Value);											break;}
						case "Startup"		:{Globals.AppCfg.Startup		= Convert.ToBoolean(node.Attributes["value"].Value);											break;}
						case "StartupHide"	:{Globals.AppCfg.StartupHide	= Convert.ToBoolean(node.Attributes["value"].Value);											break;}
						case "AppLog"		:{Globals.AppCfg.LogFile		= node.Attributes["value"].Value;															break;}
						case "Password"		:{Globals.AppCfg.Password	= node.Attributes["value"].Value;																break;}
						case "HotKey"		:{Globals.AppCfg.HotKey		= node.Attributes["value"].Value;																break;}
						case "Memory"		:{Globals.AppCfg.Memory		= Convert.ToBoolean(node.Attributes["value"].Value);											break;}
						case "Tran"			:{Globals.AppCfg.Tran		= Convert.ToInt32(node.Attributes["value"].Value);												break;}
						case "Font"			:
						{
							FontConverter cvtFont = new FontConverter();
							// The font string is parsed by FontConverter, matching the invariant
							// string SettingsSaving writes.
							Globals.AppCfg.Font		= (Font)cvtFont.ConvertFromString(node.Attributes["value"].Value);
							break;
						}
						case "FontColor"	:{Globals.AppCfg.FontColor	= Convert.ToInt32(node.Attributes["value"].Value);												break;}
						case "BackColor"	:{Globals.AppCfg.BackColor	= Convert.ToInt32(node.Attributes["value"].Value);												break;}
						case "WordWrap"		:{Globals.AppCfg.WordWrap	= Convert.ToBoolean(node.Attributes["value"].Value);											break;}
						case "Tools"		:
						{
							foreach (XmlAttribute tools in node.Attributes) 
							{
								// Each tool attribute is "name|command". Without a '|' the name is
								// also the command, so "notepad" both labels and launches notepad.
								string[] tools_val = tools.Value.Split('|'); 
								if(tools_val.Length < 2)
								{
									Globals.AppCfg.Tools.Add(tools_val[0],tools_val[0]);
								}
								else
								{
									Globals.AppCfg.Tools.Add(tools_val[0],tools_val[1]);
								}
							}
							break;
						}
						default				:{break;}
					}
				}
			} 
			catch(Exception ex)
			{ 
				Globals.AppLog = ex.Message;
			}
			// An empty stored rectangle records the designer bounds; otherwise the stored bounds
			// are applied to the form.
			if(Globals.AppCfg.Rect.IsEmpty)
			{
				Globals.AppCfg.Rect = new Rectangle(this.Location, this.Size);
			}
			else
			{
				Location  = Globals.AppCfg.Rect.Location;
				Size	  = Globals.AppCfg.Rect.Size;
			}
			///<summary>
			/// 前端显示
			///</summary>
			menuItemTop.Checked = Globals.AppCfg.IsTop;
			// The designer leaves TopMost false, so calling the toggle once when IsTop is true
			// turns TopMost and its check mark on.
			if(Globals.AppCfg.IsTop)menuItemTop_Click(null,null);
			///<summary>
			/// 开机启动
			///</summary>
			menuItemStartup.Checked = Globals.AppCfg.Startup;
			// The registry Run entry is brought in line with the config on every start.
			SetStartup(menuItemStartup.Checked);
			///<summary>
			/// 开机只在任务栏显示
			///</summary>
			menuItemStartupHide.Checked = Globals.AppCfg.StartupHide;
			///<summary>
			/// 字体
			///</summary>
			if(Globals.AppCfg.Font != null)
			{
				txtCtrl.Font		= Globals.AppCfg.Font;
				txtCtrl.ForeColor	= Color.FromArgb(Globals.AppCfg.FontColor);
			}
			// A stored BackColor of 0 is treated as "not set" and leaves the designer color.
			if(Globals.AppCfg.BackColor != 0)
			{
				txtCtrl.BackColor  = Color.FromArgb(Globals.AppCfg.BackColor);
			}
			///<summary>
			/// 实时记忆
			///</summary>
			menuItemMemory.Checked  = Globals.AppCfg.Memory; 
			///<summary>
			/// 自动换行
			///</summary>
			menuItemWordWrap.Checked = Globals.AppCfg.WordWrap;
			// The designer starts txtBox with WordWrap off, so one toggle turns it on and leaves
			// the check mark matching.
			if(menuItemWordWrap.Checked) menuItemWordWrap_Click(null,null);
			///<summary>
			/// 当前窗口工具列表
			///</summary>
			menuTools.DropDownItems.Clear();
			foreach(string key in Globals.AppCfg.Tools.Keys)
			{
				ToolStripLabel tsl = new ToolStripLabel(key,null,true,new EventHandler(menuItemToolsList_Click));
				tsl.ToolTipText = Globals.AppCfg.Tools[key].ToString();
				menuTools.DropDownItems.Add(tsl);
			}
			///<summary>
			/// 透明度
			///</summary>
			menuCtrlTran.Text = Globals.AppCfg.Tran.ToString();
			// The stored transparency goes through the same handler as the menu, including its
			// empty and "00" handling.
			menuItemTran_DropDownClosed(null,null);
			///<summary>
			/// 初始化文档列表
			///</summary>
			LoadDocs();
			///<summary>
			/// 读取存貯数据
			///</summary>
			if(tabctrlCatalog.TabPages.Count > 0) ReadData(Globals.AppCfg.StartupDoc);
			#endregion

			#region 快捷键
			// HotKey has the form "MODIFIER,KEY", such as "ALT,X". A missing value uses that
			// default, and a value with a different number of parts also resets the stored setting
			// to it.
			if(Globals.AppCfg.HotKey == null)
			{
				hot_key_sub = "ALT,X".Split(',');
			}
			else
			{
				hot_key_sub = Globals.AppCfg.HotKey.Split(',');
			}
			if(hot_key_sub.Length != 2)
			{
				Globals.AppCfg.HotKey = "ALT,X";
				hot_key_sub = new string[2];
				hot_key_sub[0] = "ALT";
				hot_key_sub[1] = "X";
			}
			///<summary>
			/// 修饰键
			///</summary>
			FUN_KEY = Globals.GetFuncKeyIndex(hot_key_sub[0]);
			///<summary>
			/// 热键
			///</summary>
			KEY     = (int)Enum.Parse(typeof(Keys),hot_key_sub[1]);

			// The hotkey parts are appended to the window title so the user can see the key
			// combination.
			this.Text += string.Format("　(当前热键: {0} + {1})",hot_key_sub[0],hot_key_sub[1]);
			#endregion

			#region 窗口初始化设置
			// The real bounds go to rectTemp, and the form shrinks to 0x0 at (-64,-64) so its
			// first appearance is not seen; Main_Shown then hides it and restores the bounds.
			// Clearing IsInit afterwards enables the tab handlers.
			rectTemp.Size			= Size;
			rectTemp.Location		= Location;
			Size					= new Size(0,0);
			Location				= new Point(-64,-64);
			IsInit					= false;
			#endregion

			#region 状态栏
			// Shows line and column for the loaded text and sets the ready message.
			UpdateStatusBar();
			statusLabMsg.Text = "就绪";
			#endregion

			return true;
		}
		/// <summary>
		/// 程序退出前保存设置
		/// </summary>
		private void SettingsSaving()
		{
			///<summary>
			/// 开机启动
			///</summary>
			SetStartup(menuItemStartup.Checked);
			///<summary>
			/// 保存当前文档
			///</summary>
			WriteData(true);
			///<summary>
			/// 记忆本的位置及大小
			///</summary>
			if(!Location.IsEmpty)
			{
				// Bounds are stored only when the size is non-empty and the window is not
				// minimized, so minimized coordinates are not saved. A window exactly at (0,0)
				// also counts as empty and is skipped.
				if(!Size.IsEmpty && this.WindowState != FormWindowState.Minimized)
				{
					Globals.AppCfg.Rect = new Rectangle(this.Location,this.Size);
				}
			}
			///<summary>
			/// 前端显示
			///</summary>
			Globals.AppCfg.IsTop = menuItemTop.Checked;
			///<summary>
			/// 开机启动
			///</summary>
			Globals.AppCfg.Startup =  menuItemStartup.Checked;
			///<summary>
			/// 开机按当前活动窗体显示
			///</summary>
			Globals.AppCfg.StartupDoc = sfContent[tabctrlCatalog.SelectedIndex].ID;
			///<summary>
			/// 开机只在任务栏显示
			///</summary>
			Globals.AppCfg.StartupHide = menuItemStartupHide.Checked;
			///<summary>
			/// 保存中断处
			///</summary>
			for(int i = 0 ; i < Globals.AppCfg.DocsNew.Count; i ++ )
			{
				// Each entry is rebuilt from its title plus sfContent[i]'s MarkPoint and Encrypt,
				// which needs DocsNew and sfContent in the same order, as LoadDocs builds them.
				// With '|' as DocsSplit, "Notes|0|0" with MarkPoint 12 becomes "Notes|12|0".
				string[] new_doc = Globals.AppCfg.DocsNew[i].Split(Globals.DocsSplit);
				Globals.AppCfg.DocsNew[i] = string.Format("{1}{0}{2}{0}{3}",Globals.DocsSplit,
					new_doc[Globals.DOCNAME],sfContent[i].MarkPoint,sfContent[i].Encrypt);
			}
			///<summary>
			/// 活动窗口的字体及颜色
			///</summary>
			{
				// The font and text color of the editor are stored as the defaults for the next
				// start.
				Globals.AppCfg.Font	= txtCtrl.Font;
				Globals.AppCfg.FontColor= txtCtrl.ForeColor.ToArgb();
			}
			///<summary>
			/// 背景
			///</summary>
			Globals.AppCfg.BackColor	= txtCtrl.BackColor.ToArgb();
			///<summary>
			/// 实时记忆
			///</summary>
			Globals.AppCfg.Memory		= menuItemMemory.Checked; 
			///<summary>
			/// 自动换行
			///</summary>
			Globals.AppCfg.WordWrap		= menuItemWordWrap.Checked;
			///<summary>
			/// 透明度
			///</summary>
			Globals.AppCfg.Tran			= Convert.ToInt32(menuCtrlTran.Text.Trim());
			///<summary>
			/// 保存配置文件
			///</summary>
			try
			{
				// The config is reloaded and known nodes are updated in place; nodes absent from
				// the file are not created, and Tools and AppLog are left as they are.
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(Application.ExecutablePath + ".config");
				XmlNode xmlNode = xmlDoc.SelectSingleNode("/configuration/SFNotepad.Settings");
				foreach (XmlNode node in xmlNode.ChildNodes)
				{ 
					switch(node.Name)
					{
						case "Rect"			:
						{
							node.Attributes["x"].Value		= Globals.AppCfg.Rect.X.ToString();
							node.Attributes["y"].Value		= Globals.AppCfg.Rect.Y.ToString();
							node.Attributes["width"].Value	= Globals.AppCfg.Rect.Width.ToString();
							node.Attributes["height"].Value	= Globals.AppCfg.Rect.Height.ToString();
							break;
						}
						case "DocsNew"		:
						{
							// RemoveAll drops every attribute and child, then the list is written
							// back as doc1, doc2 and so on, in list order.
							node.RemoveAll();
							int i = 1;
							foreach(string doc in Globals.AppCfg.DocsNew)
							{
								XmlAttribute xmlAttr = xmlDoc.CreateAttribute("doc"+(i++));
								xmlAttr.Value = doc;
								node.Attributes.Append(xmlAttr);
							}
							break;
						}
						case "StartupDoc"	:{node.Attributes["value"].Value	= Globals.AppCfg.StartupDoc.ToString()		;	break;}
						case "IsTop"		:{node.Attributes["value"].Value	= Globals.AppCfg.IsTop.ToString()			;	break;}
						case "Startup"		:{node.Attributes["value"].Value	= Globals.AppCfg.Startup.ToString()			;	break;}
						case "StartupHide"	:{node.Attributes["value"].Value	= Globals.AppCfg.StartupHide.ToString()		;	break;}
						case "Password"		:{node.Attributes["value"].Value	= Globals.AppCfg.Password.ToString()		;	break;}
						case "HotKey"		:{node.Attributes["value"].Value	= Globals.AppCfg.HotKey.ToString()			;	break;}
						case "Memory"		:{node.Attributes["value"].Value	= Globals.AppCfg.Memory.ToString()			;	break;}
						case "Tran"			:{node.Attributes["value"].Value	= Globals.AppCfg.Tran.ToString()			;	break;}
						case "Font"			:
						{
							FontConverter cvtFont = new FontConverter();
							// The invariant form keeps the string readable by the FontConverter
							// parse in Init whatever the culture.
							node.Attributes["value"].Value = cvtFont.ConvertToInvariantString(Globals.AppCfg.Font);
							break;
						}
						case "FontColor"	:{node.Attributes["value"].Value	= Globals.AppCfg.FontColor.ToString()		;	break;}
						case "BackColor"	:{node.Attributes["value"].Value	= Globals.AppCfg.BackColor.ToString()		;	break;}
						case "WordWrap"		:{node.Attributes["value"].Value	= Globals.AppCfg.WordWrap.ToString()		;	break;}
						default				:{break;}
					}
				}
				// The changes overwrite the same config file that Init reads; a failure is only
				// logged.
				xmlDoc.Save(Application.ExecutablePath + ".config");
			}
			catch(Exception ex)
			{
				Globals.AppLog = ex.Message;
			}
		}
		/// <summary>
		/// 加载文档
		/// </summary>
		private void LoadDocs()
		{
			try
			{
				// An empty list gets one default entry, so the rest of the code can count on at
				// least one tab.
				if(Globals.AppCfg.DocsNew.Count <= 0) Globals.AppCfg.DocsNew.Add("默认文档|0|0");
				///<summary>
				/// 清空原有Tab
				///</summary>
				tabctrlCatalog.TabPages.Clear();
				///<summary>
				/// 清空原有记忆本列表
				///</summary>
				menuDocs.DropDownItems.Clear();
				///<summary>
				/// 初始化新的记忆本文档结构
				///</summary>
				sfContent	= new SFContent[Globals.AppCfg.DocsNew.Count];
				// Tab i gets key i and the document title as its text, keeping tab, sfContent and
				// DocsNew positions aligned.
				for(int i = 0; i < sfContent.Length ; i ++ )
				{
					string[] doc = Globals.AppCfg.DocsNew[i].Split(Globals.DocsSplit);
					///<summary>
					/// 文档题目
					///</summary>
					sfContent[i].Title		= doc[Globals.DOCNAME];
					///<summary>
					/// 文档路径
					///</summary>
					sfContent[i].FilePath	= string.Format(Globals.DocFilePath,sfContent[i].Title);
					///<summary>
					/// 文件索引
					///</summary>
					sfContent[i].ID			= i;
					///<summary>
					/// 添加标签
					///</summary>
					tabctrlCatalog.TabPages.Add(i.ToString(),sfContent[i].Title);  
					///<summary>
					/// 保存文档中断点
					///</summary>
					if(doc.Length > 1)
					{
						// The mark and lock fields are optional. A non-numeric one throws, which
						// logs the error and stops building further tabs.
						sfContent[i].MarkPoint = int.Parse(doc[Globals.DOCMARK]);
					}
					///<summary>
					/// 是否加密
					///</summary>
					if(doc.Length > 2)
					{
						// The third field sets Encrypt; 1 locks the document.
						sfContent[i].Encrypt = int.Parse(doc[Globals.DOCPWD]);
					}
					///<summary>
					/// 重建列表菜单
					///</summary>
					menuDocs.DropDownItems.Add(sfContent[i].Title,null,new System.EventHandler(this.menuItemDocsList_Click));
				}
			}
			catch(Exception ex)
			{ 
				Globals.AppLog = ex.Message;
			}
		}
		/// <summary>
		/// 获取文档索引号
		/// </summary>
		/// <param name="docTitle"> 文档题目</param>
		private int GetDocIdx(string docTitle)
		{
			// A linear search by exact title returns the first match, or -1 when no title matches.
			for(int i = 0; i < sfContent.Length ; i ++ )
			{
				if(sfContent[i].Title == docTitle) return i;
			}
			return -1;
		}
		/// <summary>
		/// 读取文件内容
		/// </summary>
		/// <param name="ctrlIdx">文件内容序列号</param>
		private void ReadData(int ctrlIdx)
		{
			///<summary>
			/// 是不是被锁定文档
			///</summary>
			if(sfContent[ctrlIdx].Encrypt == 1)
			{
				// A locked document is not loaded. Tab 0 is selected instead, which loads document
				// 0 through the Selecting handler, and the user is told why.
				txtCtrl.SelectionStart = sfContent[0].MarkPoint;
				txtCtrl.SelectionLength = 0;
				txtCtrl.ScrollToCaret();
				tabctrlCatalog.SelectedIndex = 0;
				XMsgBox.Info("不能操作当前文档.");
				return;
			}
			// The tab is synced when ReadData is called directly, as from Init or the Docs dialog
			// path.
			if(tabctrlCatalog.SelectedIndex != ctrlIdx)tabctrlCatalog.SelectedIndex = ctrlIdx;
			///<summary>
			/// 选中记忆本列表
			///</summary>
			foreach(ToolStripMenuItem tmi in menuDocs.DropDownItems)
			{
				// Only the Docs menu item whose text equals this document's title stays checked.
				tmi.Checked = false;
				if(tmi.Text == sfContent[ctrlIdx].Title) tmi.Checked = true;
			}
			///<summary>
			/// 加载文件内容
			///</summary>
			txtCtrl.Text = XFileIO.ReadData(sfContent[ctrlIdx].FilePath);
			///<summary>
			/// 滚动条到初始化位置
			///</summary>
			txtCtrl.SelectionStart = 0;    //这一句必不可少
			///<summary>
			/// 上次中断处
			///</summary>
			SendMessage(txtCtrl.Handle, EM_LINESCROLL, 0, sfContent[ctrlIdx].MarkPoint);
			///<summary>
			/// 如果第一个文档是空,则输出默认内容
			///</summary>
			if(ctrlIdx == 0 && txtCtrl.Text.Trim() == string.Empty)
			{
				// Only document 0 gets this greeting, and only when its file gives empty or blank
				// text.
				txtCtrl.Text = "欢迎使用 SFNotepad 记忆本. 时间能证明它是能给您带来方便的.";
			}
		}
		/// <summary>
		/// 记忆本数据写入
		/// </summary>
		/// <param name="changeMark">保存中断点标识</param>
		private void WriteData(bool changeMark)
		{
			// With no selected tab there is no target file, so nothing is saved.
			if(tabctrlCatalog.SelectedIndex == -1) return;
			///<summary>
			/// 是不是被锁定文档
			///</summary>
			if(sfContent[tabctrlCatalog.SelectedIndex].Encrypt == 1)return;
			///<summary>
			/// 保存中断点
			///</summary>
			if(changeMark) sfContent[tabctrlCatalog.SelectedIndex].MarkPoint = GetScrollPos(txtCtrl.Handle,1);
			///<summary>
			/// 是否保存原有数据
			///</summary>
			if(txtCtrl.Text.Trim() == string.Empty)
			{
				// Blank text would empty the file, so the user confirms first; No keeps the old
				// file untouched.
				if(MessageBox.Show("检测到写入数据为空.是否继续将清空原有数据文件?","空数据写入确认",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
			}
			///<summary>
			/// 写入文件
			///</summary>
			XFileIO.WriteData(sfContent[tabctrlCatalog.SelectedIndex].FilePath, txtCtrl.Text);
		}
		/// <summary>
		/// 设置本程序窗口
		/// </summary>
		/// <param name="type">=1.显示 =2.隐藏 =0.切换</param>
		private void SetWindow(int type)
		{
			// Type 0 picks the opposite of the current state: a visible window is hidden and a
			// hidden one is shown.
			if(type ==0)
			{
				if(this.Visible)
				{
					type = 2;
				}
				else
				{
					type = 1;
				}
			}
			if(type ==1)
			{
				// Showing restores a minimized window, brings it forward and puts the tray icon
				// back.
				this.Show();
				this.WindowState = FormWindowState.Normal;
				this.Activate(); 
				notifyIcon1.Visible = true;
			}
			else if(type ==2 && !IsChild)
			{
				// Owned windows such as the find window are closed before hiding, so none stays on
				// screen without its owner.
				if(this.OwnedForms.Length > 0)
				{
					foreach(Form fm in this.OwnedForms)
					{
						fm.Close();
					}
				}
				// With ShowInTaskbar off and the tray icon hidden, the registered hotkey, through
				// WndProc, brings the window back.
				this.Hide();
				notifyIcon1.Visible = false;
			}
		}
		/// <summary>
		/// 设置开机启动
		/// </summary>
		/// <param name="IsStartup">相应启动</param>
		private void SetStartup(bool IsStartup)
		{
			// Uses the current user's Run key under the value name SFNotepad; DeleteValue with
			// false does not throw when the value is already gone.
			Microsoft.Win32.RegistryKey rkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run",true);
			if(IsStartup)
			{
				rkey.SetValue("SFNotepad", Application.ExecutablePath);
			}
			else
			{
				rkey.DeleteValue("SFNotepad",false);
			}
			rkey.Close();
		}
		/// <summary>
		/// 快速查找
		/// </summary>
		/// <param name="type">=1 查找下一个,其他显示查找窗口</param>
		private void Finder(int type)
		{
			// IsChild guards only this method, since the find window is shown modelessly and the
			// flag is cleared at the end.
			IsChild = true;
			// Centers the find window on the main window. A main window at (100,100) sized 500x400
			// with a 200x100 finder puts it at (250,250).
			finder.Location = new Point(Location.X + Size.Width / 2 - finder.Size.Width / 2,Location.Y + Size.Height / 2 - finder.Size.Height / 2);
			// A non-empty selection replaces the previous search text.
			if(txtCtrl.SelectedText != string.Empty)
			{
				finder.FindText = txtCtrl.SelectedText;
			}
			// A search request with text searches at once; anything else opens the find window if
			// it is not already visible.
			if(type == 1 && finder.FindText != string.Empty)
			{
				finder_FindEventHandler(0,finder.FindText);
			}
			else
			{
				if(!finder.Visible) finder.Show(this);
			}
			IsChild = false;
		}
		/// <summary>
		/// 查找事件
		/// </summary>
		/// <param name="type">1.R表示此查找从开始处查找.其他忽略</param>
		/// <param name="findText">查找的内容</param>
		private void finder_FindEventHandler(int type,string findText)
		{
			if(findText == null) findText = string.Empty;
			// The search starts after the current selection, so repeated searches step through the
			// matches. For "abcabc" with "abc" selected at 0, it starts at 3 and finds 3. Type 1
			// restarts at 0, and a failed search does not wrap.
			int start_idx = txtCtrl.SelectionStart+txtCtrl.SelectionLength;
			if(type == 1) start_idx = 0;
			// String.IndexOf with a start index compares using the current culture.
			int find_idx = txtCtrl.Text.IndexOf(findText,start_idx);
			if(find_idx == -1)
			{
				XMsgBox.Info("未查找到匹配结果!");
				finder.SetFocusForFinder();
				return;
			}
			// The match is selected and scrolled into view, so the next search starts after it.
			txtCtrl.SelectionStart = find_idx;
			txtCtrl.SelectionLength= findText.Length;
			txtCtrl.ScrollToCaret();
		}
		/// <summary>
		/// 当前行列固定化
		/// </summary>
		private void UpdateStatusBar()
		{
			if(txtCtrl != null)
			{
				// Line and column are 1-based. For "abc\r\ndefg" with the caret at 7, the line
				// starts at 5, so the line is 2 and the column 7-5+1 = 3.
				int intLineStartIndex = txtCtrl.GetFirstCharIndexOfCurrentLine();
				int intLineNumber     = txtCtrl.GetLineFromCharIndex(intLineStartIndex)+1;
				int intColumnNumber   = txtCtrl.SelectionStart - intLineStartIndex+1;
				statusLabInfo.Text    = string.Format("第{0}列,第{1}行",intColumnNumber,intLineNumber);
			}
		}
		/// <summary>
		/// 注册快捷键
		/// </summary>
		/// <param name="hotKey_id">标识</param>
		private void RegKey(IntPtr hwnd,int hotKey_id,int fsModifiers,int vk)
		{
			// If registration fails, StartupHide is turned off, so Main_Shown still shows the
			// window at start.
			if(RegisterHotKey(hwnd, hotKey_id, fsModifiers, vk)==0)
			{
				XMsgBox.Warning("注册热键失败!");
				Globals.AppCfg.StartupHide = false;
				menuItemStartupHide.Checked = Globals.AppCfg.StartupHide;
			}
		}
		/// <summary>
		/// 注销快捷键
		/// </summary>
		private void UnRegKey(IntPtr hwnd,int hotKey_id)
		{
			// Releases the hotkey registered under the same id for this window.
			UnregisterHotKey(hwnd,hotKey_id);
		}
		#endregion

		#region 无边框窗口事件
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// The base handler runs first, so the window is fully created before the hotkey is
			// registered.
			base.WndProc(ref m);

			switch(m.Msg)
			{ 
				case WM_CREATE: //创建窗口消息 
					// Registers with the current KEY and FUN_KEY, using KEY as the id that
					// WM_DESTROY and WM_HOTKEY rely on.
					RegKey(this.Handle, KEY, FUN_KEY, KEY);  
					break; 
				case WM_DESTROY: //销毁消息 
					// This releases the hotkey registered at WM_CREATE, using the same id.
					// m.HWnd: under Mono, Handle is already released here and would create a new window.
					UnRegKey(m.HWnd, KEY); 
					break; 
				// The hotkey's wParam carries the registration id, which is KEY here, and a match
				// toggles the window.
				case WM_HOTKEY: //热键消息 
					//判断是否是自己注册的热键信息   

					if(m.WParam.ToInt32() == KEY) this.SetWindow(0); 

					break;
				default:break;
			} 
		}
		protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
		{
			// Escape hides the window unless IsChild is set, and the key still goes on to the base
			// handler.
			if(keyData == System.Windows.Forms.Keys.Escape)
			{
				this.SetWindow(2);
			}
			return base.ProcessDialogKey (keyData);
		}
		#endregion

		private int CurrentLine(TextBox tb)
		{
			int charIndex = tb.SelectionStart;
			for (int i=0 ; i<tb.Lines.Length ; i++) 
			{
				charIndex -= tb.Lines[i].Length;
				if (charIndex == 0)
				{
					return i;
				}
				else if (charIndex >= 2 && charIndex <= tb.Lines[i+1].Length+2)
				{
					return i+1;
				}
				charIndex -= 2;
			}
			return tb.Lines.Length;
		}

		#region 自动生成代码
		/// <summary>
		/// Disposes the designer's component container, which holds the tray icon and its context
		/// menu, before the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. ShowInTaskbar is off, StartPosition is Manual so Init's stored location
		/// applies, and Opacity 0.9 is later replaced by the Tran setting.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SFNotepad.Main));
			this.mainMenu = new System.Windows.Forms.MenuStrip();
			this.menuFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemExport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemImport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemBkDocs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemConfig = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemFind = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemFinding = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemSelAll = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemDateTime = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFormat = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemFont = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemBack = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemWordWrap = new System.Windows.Forms.ToolStripMenuItem();
			this.menuControl = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemHide = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemTop = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemTran = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCtrlTran = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemStartupHide = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemStartup = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemMemory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemDocs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHide = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDocs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemDocsList = new System.Windows.Forms.ToolStripMenuItem();
			this.menuTools = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemToolsList = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.statusBar = new System.Windows.Forms.StatusStrip();
			this.statusLabMsg = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusLabInfo = new System.Windows.Forms.ToolStripStatusLabel();
			this.tabctrlCatalog = new System.Windows.Forms.TabControl();
			this.txtBox = new System.Windows.Forms.TextBox();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuNotifyShow = new System.Windows.Forms.ToolStripMenuItem();
			this.menuNotifyHide = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuNotifyExit = new System.Windows.Forms.ToolStripMenuItem();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.mainMenu.SuspendLayout();
			this.statusBar.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFiles,
            this.menuEdit,
            this.menuFormat,
            this.menuControl,
            this.menuHide,
            this.menuDocs,
            this.menuTools,
            this.menuAbout});
			this.mainMenu.Location = new System.Drawing.Point(0, 0);
			this.mainMenu.Name = "mainMenu";
			this.mainMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.mainMenu.Size = new System.Drawing.Size(502, 24);
			this.mainMenu.TabIndex = 1;
			this.mainMenu.Text = "menuStrip1";
			this.menuFiles.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator3,
            this.menuItemExport,
            this.menuItemImport,
            this.menuItemBkDocs,
            this.menuItemConfig,
            this.toolStripSeparator7,
            this.menuItemPrint,
            this.toolStripSeparator6,
            this.menuExit});
			this.menuFiles.Name = "menuFiles";
			this.menuFiles.Size = new System.Drawing.Size(57, 20);
			this.menuFiles.Text = "文件(&F)";
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(171, 6);
			this.menuItemExport.Name = "menuItemExport";
			this.menuItemExport.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
			this.menuItemExport.Size = new System.Drawing.Size(207, 22);
			this.menuItemExport.Text = "导出当前文件...";
			this.menuItemExport.Click += new System.EventHandler(this.menuItemExport_Click);
			this.menuItemImport.Name = "menuItemImport";
			this.menuItemImport.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
			this.menuItemImport.Size = new System.Drawing.Size(207, 22);
			this.menuItemImport.Text = "导入到当前文件...";
			this.menuItemImport.Click += new System.EventHandler(this.menuItemImport_Click);
			this.menuItemBkDocs.Name = "menuItemBkDocs";
			this.menuItemBkDocs.Size = new System.Drawing.Size(174, 22);
			this.menuItemBkDocs.Text = "备份所有文档";
			this.menuItemBkDocs.Click += new System.EventHandler(this.menuItemBkDocs_Click);
			this.menuItemConfig.Name = "menuItemConfig";
			this.menuItemConfig.Size = new System.Drawing.Size(174, 22);
			this.menuItemConfig.Text = "备份配置文件";
			this.menuItemConfig.Click += new System.EventHandler(this.menuItemConfig_Click);
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(171, 6);
			this.toolStripSeparator7.Visible = false;
			this.menuItemPrint.Name = "menuItemPrint";
			this.menuItemPrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.menuItemPrint.Size = new System.Drawing.Size(174, 22);
			this.menuItemPrint.Text = "打印...";
			this.menuItemPrint.Visible = false;
			this.menuItemPrint.Click += new System.EventHandler(this.menuItemPrint_Click);
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(171, 6);
			this.menuExit.Name = "menuExit";
			this.menuExit.Size = new System.Drawing.Size(174, 22);
			this.menuExit.Text = "退出(&X)";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFind,
            this.menuItemFinding,
            this.toolStripSeparator4,
            this.menuItemSelAll,
            this.menuItemDateTime});
			this.menuEdit.Name = "menuEdit";
			this.menuEdit.Size = new System.Drawing.Size(58, 20);
			this.menuEdit.Text = "编辑(&E)";
			this.menuItemFind.Name = "menuItemFind";
			this.menuItemFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.menuItemFind.Size = new System.Drawing.Size(151, 22);
			this.menuItemFind.Text = "查找...";
			this.menuItemFind.Click += new System.EventHandler(this.menuItemFind_Click);
			this.menuItemFinding.Name = "menuItemFinding";
			this.menuItemFinding.ShortcutKeys = System.Windows.Forms.Keys.F3;
			this.menuItemFinding.Size = new System.Drawing.Size(151, 22);
			this.menuItemFinding.Text = "继续查找...";
			this.menuItemFinding.Click += new System.EventHandler(this.menuItemFinding_Click);
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(148, 6);
			this.menuItemSelAll.Name = "menuItemSelAll";
			this.menuItemSelAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.menuItemSelAll.Size = new System.Drawing.Size(151, 22);
			this.menuItemSelAll.Text = "全选";
			this.menuItemSelAll.Click += new System.EventHandler(this.menuItemSelAll_Click);
			this.menuItemDateTime.Name = "menuItemDateTime";
			this.menuItemDateTime.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.menuItemDateTime.Size = new System.Drawing.Size(151, 22);
			this.menuItemDateTime.Text = "时间/日期";
			this.menuItemDateTime.Click += new System.EventHandler(this.menuItemDateTime_Click);
			this.menuFormat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFont,
            this.menuItemBack,
            this.menuItemWordWrap});
			this.menuFormat.Name = "menuFormat";
			this.menuFormat.Size = new System.Drawing.Size(57, 20);
			this.menuFormat.Text = "格式(&F)";
			this.menuItemFont.Name = "menuItemFont";
			this.menuItemFont.Size = new System.Drawing.Size(131, 22);
			this.menuItemFont.Text = "字体...";
			this.menuItemFont.Click += new System.EventHandler(this.menuItemFont_Click);
			this.menuItemBack.Name = "menuItemBack";
			this.menuItemBack.Size = new System.Drawing.Size(131, 22);
			this.menuItemBack.Text = "背景颜色...";
			this.menuItemBack.Click += new System.EventHandler(this.menuItemBack_Click);
			this.menuItemWordWrap.Name = "menuItemWordWrap";
			this.menuItemWordWrap.Size = new System.Drawing.Size(131, 22);
			this.menuItemWordWrap.Text = "自动换行";
			this.menuItemWordWrap.Click += new System.EventHandler(this.menuItemWordWrap_Click);
			this.menuControl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemHide,
            this.menuItemTop,
            this.menuItemTran,
            this.toolStripSeparator5,
            this.menuItemStartupHide,
            this.menuItemStartup,
            this.menuItemMemory,
            this.toolStripSeparator2,
            this.menuItemDocs});
			this.menuControl.Name = "menuControl";
			this.menuControl.Size = new System.Drawing.Size(59, 20);
			this.menuControl.Text = "设置(&C)";
			this.menuItemHide.Name = "menuItemHide";
			this.menuItemHide.Size = new System.Drawing.Size(176, 22);
			this.menuItemHide.Text = "隐藏程序";
			this.menuItemHide.Click += new System.EventHandler(this.menuItemHide_Click);
			this.menuItemTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.menuItemTop.Name = "menuItemTop";
			this.menuItemTop.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
			this.menuItemTop.Size = new System.Drawing.Size(176, 22);
			this.menuItemTop.Text = "前端显示";
			this.menuItemTop.Click += new System.EventHandler(this.menuItemTop_Click);
			this.menuItemTran.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCtrlTran});
			this.menuItemTran.Name = "menuItemTran";
			this.menuItemTran.Size = new System.Drawing.Size(176, 22);
			this.menuItemTran.Text = "透明度%";
			this.menuItemTran.DropDownClosed += new System.EventHandler(this.menuItemTran_DropDownClosed);
			this.menuCtrlTran.MaxLength = 2;
			this.menuCtrlTran.Name = "menuCtrlTran";
			this.menuCtrlTran.Size = new System.Drawing.Size(40, 23);
			this.menuCtrlTran.Text = "90";
			this.menuCtrlTran.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.menuCtrlTran_KeyPress);
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(173, 6);
			this.menuItemStartupHide.Name = "menuItemStartupHide";
			this.menuItemStartupHide.Size = new System.Drawing.Size(176, 22);
			this.menuItemStartupHide.Text = "隐藏启动";
			this.menuItemStartupHide.Click += new System.EventHandler(this.menuItemStartupHide_Click);
			this.menuItemStartup.Name = "menuItemStartup";
			this.menuItemStartup.Size = new System.Drawing.Size(176, 22);
			this.menuItemStartup.Text = "开机启动";
			this.menuItemStartup.Click += new System.EventHandler(this.menuItemStartup_Click);
			this.menuItemMemory.Name = "menuItemMemory";
			this.menuItemMemory.Size = new System.Drawing.Size(176, 22);
			this.menuItemMemory.Text = "实时记忆";
			this.menuItemMemory.Click += new System.EventHandler(this.menuItemMemory_Click);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(173, 6);
			this.menuItemDocs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.menuItemDocs.Name = "menuItemDocs";
			this.menuItemDocs.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
			this.menuItemDocs.Size = new System.Drawing.Size(176, 22);
			this.menuItemDocs.Text = "文档设置...";
			this.menuItemDocs.Click += new System.EventHandler(this.menuItemDocs_Click);
			this.menuHide.Name = "menuHide";
			this.menuHide.Size = new System.Drawing.Size(60, 20);
			this.menuHide.Text = "隐藏(&H)";
			this.menuHide.Click += new System.EventHandler(this.menuItemHide_Click);
			this.menuDocs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDocsList});
			this.menuDocs.Name = "menuDocs";
			this.menuDocs.Size = new System.Drawing.Size(60, 20);
			this.menuDocs.Text = "文档(&D)";
			this.menuItemDocsList.Name = "menuItemDocsList";
			this.menuItemDocsList.Size = new System.Drawing.Size(122, 22);
			this.menuItemDocsList.Text = "默认文档";
			this.menuItemDocsList.Click += new System.EventHandler(this.menuItemDocsList_Click);
			this.menuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemToolsList});
			this.menuTools.Name = "menuTools";
			this.menuTools.Size = new System.Drawing.Size(58, 20);
			this.menuTools.Text = "工具(&T)";
			this.menuItemToolsList.Name = "menuItemToolsList";
			this.menuItemToolsList.Size = new System.Drawing.Size(110, 22);
			this.menuItemToolsList.Text = "记事本";
			this.menuItemToolsList.Click += new System.EventHandler(this.menuItemToolsList_Click);
			this.menuAbout.Name = "menuAbout";
			this.menuAbout.Size = new System.Drawing.Size(59, 20);
			this.menuAbout.Text = "关于(&A)";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabMsg,
            this.statusLabInfo});
			this.statusBar.Location = new System.Drawing.Point(0, 418);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(502, 22);
			this.statusBar.TabIndex = 2;
			this.statusBar.Text = "statusStrip1";
			this.statusLabMsg.Name = "statusLabMsg";
			this.statusLabMsg.Size = new System.Drawing.Size(88, 17);
			this.statusLabMsg.Text = "statusLabMsg";
			this.statusLabInfo.Name = "statusLabInfo";
			this.statusLabInfo.Size = new System.Drawing.Size(399, 17);
			this.statusLabInfo.Spring = true;
			this.statusLabInfo.Text = "statusLabInfo";
			this.statusLabInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tabctrlCatalog.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabctrlCatalog.Location = new System.Drawing.Point(0, 24);
			this.tabctrlCatalog.Name = "tabctrlCatalog";
			this.tabctrlCatalog.SelectedIndex = 0;
			this.tabctrlCatalog.Size = new System.Drawing.Size(502, 23);
			this.tabctrlCatalog.TabIndex = 3;
			this.tabctrlCatalog.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabctrlCatalog_Selecting);
			this.tabctrlCatalog.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabctrlCatalog_Deselecting);
			this.txtBox.AcceptsTab = true;
			this.txtBox.AllowDrop = true;
			this.txtBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtBox.HideSelection = false;
			this.txtBox.ImeMode = System.Windows.Forms.ImeMode.On;
			this.txtBox.Location = new System.Drawing.Point(0, 47);
			this.txtBox.Multiline = true;
			this.txtBox.Name = "txtBox";
			this.txtBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtBox.Size = new System.Drawing.Size(502, 371);
			this.txtBox.TabIndex = 4;
			this.txtBox.WordWrap = false;
			this.txtBox.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
			this.txtBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtBox_DragDrop);
			this.txtBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtBox_MouseDown);
			this.txtBox.DragLeave += new System.EventHandler(this.txtBox_DragLeave);
			this.txtBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtBox_DragEnter);
			this.txtBox.DragOver += new System.Windows.Forms.DragEventHandler(this.txtBox_DragOver);
			this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "SFNotepad 记事本";
			this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuNotifyShow,
            this.menuNotifyHide,
            this.toolStripSeparator1,
            this.menuNotifyExit});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.contextMenuStrip1.Size = new System.Drawing.Size(140, 76);
			this.menuNotifyShow.Name = "menuNotifyShow";
			this.menuNotifyShow.Size = new System.Drawing.Size(139, 22);
			this.menuNotifyShow.Text = "显示窗口(&S)";
			this.menuNotifyShow.Click += new System.EventHandler(this.menuNotifyShow_Click);
			this.menuNotifyHide.Name = "menuNotifyHide";
			this.menuNotifyHide.Size = new System.Drawing.Size(139, 22);
			this.menuNotifyHide.Text = "隐藏窗口(&H)";
			this.menuNotifyHide.Click += new System.EventHandler(this.menuNotifyHide_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(136, 6);
			this.menuNotifyExit.Name = "menuNotifyExit";
			this.menuNotifyExit.Size = new System.Drawing.Size(139, 22);
			this.menuNotifyExit.Text = "退出(&X)";
			this.menuNotifyExit.Click += new System.EventHandler(this.menuNotifyExit_Click);
			this.openFileDialog1.FileName = "openFileDialog1";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(502, 440);
			this.Controls.Add(this.txtBox);
			this.Controls.Add(this.tabctrlCatalog);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.mainMenu);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.mainMenu;
			this.Name = "Main";
			this.Opacity = 0.9;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "SFNotepad - 记忆本";
			this.Shown += new System.EventHandler(this.Main_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.statusBar.ResumeLayout(false);
			this.statusBar.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// 自定义TextBox类
		/// </summary>
		private class TextContent<T>
		{
			/// <summary>
			/// Holds the wrapped control; GetTextBox returns this same reference, so callers work
			/// on the original control.
			/// </summary>
			private T _textBox;
			public TextContent(T textBox)
			{
				_textBox = textBox;
			}
			public T GetTextBox()
			{
				return _textBox;
			}
		}
	}

}

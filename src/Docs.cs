/*
 * Lets the user add, remove, lock or unlock the documents in Globals.AppCfg.DocsNew, and change
 * the hotkey. Each list edit writes straight into the shared configuration, sets isRefresh and
 * rebuilds the ListView from that list, so row indexes stay equal to list indexes. The hotkey is
 * written only when OK passes its check and the value differs from the current one. IsRefresh
 * tells whoever opened the dialog whether the list or a lock changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Share;

namespace SFNotepad
{
	/// <summary>
	/// 文档设置
	/// </summary>
	public class Docs : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView	lvDocs;
		private System.Windows.Forms.ColumnHeader	colName;
		private System.Windows.Forms.ColumnHeader	colLock;
		private System.Windows.Forms.Label	labName;
		private System.Windows.Forms.TextBox	txtName;
		private System.Windows.Forms.Button	btnAdd;
		private System.Windows.Forms.Button	btnDel;
		private System.Windows.Forms.Label	labPwd;
		private System.Windows.Forms.TextBox	txtPwd;
		private System.Windows.Forms.Button	btnLock;
		private System.Windows.Forms.Label	labHotKey;
		private System.Windows.Forms.ComboBox	cmbFuncKey;
		private System.Windows.Forms.Label	labPlus;
		private System.Windows.Forms.TextBox	txtKey;
		private System.Windows.Forms.Button	btnOK;

		/// <summary>
		/// Set by add, delete and lock, and never cleared, so a single change keeps it true for the
		/// rest of the dialog's life.
		/// </summary>
		private bool isRefresh = false;

		public Docs()
		{
			InitializeComponent();
		}

		///<summary>
		/// 文档列表或锁定是否已改变
		///</summary>
		public bool IsRefresh
		{
			get {return isRefresh;}
		}

		#region Form 事件
		/// <summary>
		/// 窗口加载
		/// </summary>
		private void Docs_Load(object sender, System.EventArgs e)
		{
			// The hotkey is stored as "MODIFIER,KEYNAME", for example "ALT,X".
			string[] hot_key_sub = Globals.AppCfg.HotKey.Split(',');
			Globals.SetFuncKeyList(cmbFuncKey);
			cmbFuncKey.SelectedValue = Globals.GetFuncKeyIndex(hot_key_sub[0]);
			txtKey.Text = hot_key_sub[1];
			LoadList();
		}
		/// <summary>
		/// 添加文档
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			string name = txtName.Text.Trim();
			int encrypt = 0;
			if(name == string.Empty || Globals.GetDocInf(name, ref encrypt))
			{
				XMsgBox.Warning("文档名称为空或已存在.");
				return;
			}
			// Builds name, separator, 0, separator, 0, for example 工作|0|0; the last field is the
			// lock flag that btnLock flips.
			Globals.AppCfg.DocsNew.Add(string.Format("{1}{0}0{0}0", Globals.DocsSplit, name));
			isRefresh = true;
			txtName.Text = string.Empty;
			LoadList();
		}
		/// <summary>
		/// 删除文档,文件保留
		/// </summary>
		private void btnDel_Click(object sender, System.EventArgs e)
		{
			if(lvDocs.SelectedIndices.Count == 0) return;
			// LoadList fills the view in DocsNew order, so the selected row index is also the
			// entry's index in the list.
			Globals.AppCfg.DocsNew.RemoveAt(lvDocs.SelectedIndices[0]);
			isRefresh = true;
			LoadList();
		}
		/// <summary>
		/// 加锁/解锁
		/// </summary>
		private void btnLock_Click(object sender, System.EventArgs e)
		{
			if(lvDocs.SelectedIndices.Count == 0) return;
			// Nothing is toggled unless the box matches AppCfg.Password exactly.
			if(txtPwd.Text != Globals.AppCfg.Password)
			{
				XMsgBox.Warning("密码错误!");
				return;
			}
			int idx = lvDocs.SelectedIndices[0];
			int encrypt = 0;
			Globals.GetDocInf(lvDocs.Items[idx].Text, ref encrypt);
			// Flips the flag: a flag of 1 becomes 0 and any other value becomes 1, so 工作|0|0 turns
			// into 工作|0|1.
			Globals.UpdateDocInf(lvDocs.Items[idx].Text, encrypt == 1 ? 0 : 1);
			isRefresh = true;
			LoadList();
			// LoadList clears every item, so the row at the same index is selected again to allow
			// a second click on that document.
			lvDocs.Items[idx].Selected = true;
		}
		/// <summary>
		/// 确定
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Main parses the key as a Keys member name, so only such a name is taken.
			string key = txtKey.Text.Trim().ToUpper();
			// Enum.IsDefined compares names case-sensitively, so the text is upper-cased first: q
			// becomes Q and passes, while Q1 is no Keys name and is refused.
			if(!Enum.IsDefined(typeof(Keys), key))
			{
				XMsgBox.Warning("热键无效.");
				return;
			}
			// Combo value 2 with key q is stored as CTRL,Q.
			string hot_key = Globals.GetFuncKeyName((int)cmbFuncKey.SelectedValue) + "," + key;
			if(hot_key != Globals.AppCfg.HotKey)
			{
				// Main registers the hotkey when its window is created.
				Globals.AppCfg.HotKey = hot_key;
				XMsgBox.Info("热键将在下次启动时生效.");
			}
			// Setting DialogResult closes the modal dialog; the refusal above returns before this,
			// so an invalid key leaves the dialog open.
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		#region 自定义方法
		/// <summary>
		/// 加载文档列表
		/// </summary>
		private void LoadList()
		{
			lvDocs.Items.Clear();
			foreach(string doc in Globals.AppCfg.DocsNew)
			{
				string name = doc.Split(Globals.DocsSplit)[Globals.DOCNAME];
				int encrypt = 0;
				// The lock state is looked up by name through GetDocInf rather than read from the
				// split fields of doc.
				Globals.GetDocInf(name, ref encrypt);
				lvDocs.Items.Add(name).SubItems.Add(encrypt == 1 ? "已加锁" : string.Empty);
			}
		}
		#endregion

		#region 自动生成代码
		private void InitializeComponent()
		{
			this.lvDocs = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colLock = new System.Windows.Forms.ColumnHeader();
			this.labName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDel = new System.Windows.Forms.Button();
			this.labPwd = new System.Windows.Forms.Label();
			this.txtPwd = new System.Windows.Forms.TextBox();
			this.btnLock = new System.Windows.Forms.Button();
			this.labHotKey = new System.Windows.Forms.Label();
			this.cmbFuncKey = new System.Windows.Forms.ComboBox();
			this.labPlus = new System.Windows.Forms.Label();
			this.txtKey = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lvDocs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colLock});
			this.lvDocs.FullRowSelect = true;
			this.lvDocs.HideSelection = false;
			this.lvDocs.Location = new System.Drawing.Point(12, 12);
			this.lvDocs.MultiSelect = false;
			this.lvDocs.Name = "lvDocs";
			this.lvDocs.Size = new System.Drawing.Size(200, 180);
			this.lvDocs.TabIndex = 0;
			this.lvDocs.View = System.Windows.Forms.View.Details;
			this.colName.Text = "文档";
			this.colName.Width = 130;
			this.colLock.Text = "锁定";
			this.colLock.Width = 60;
			this.labName.AutoSize = true;
			this.labName.Location = new System.Drawing.Point(225, 15);
			this.labName.Name = "labName";
			this.labName.Size = new System.Drawing.Size(59, 12);
			this.labName.Text = "文档名称:";
			this.txtName.Location = new System.Drawing.Point(225, 32);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(160, 21);
			this.txtName.TabIndex = 1;
			this.btnAdd.Location = new System.Drawing.Point(225, 59);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = "添加";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnDel.Location = new System.Drawing.Point(310, 59);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new System.Drawing.Size(75, 23);
			this.btnDel.TabIndex = 3;
			this.btnDel.Text = "删除";
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			this.labPwd.AutoSize = true;
			this.labPwd.Location = new System.Drawing.Point(225, 100);
			this.labPwd.Name = "labPwd";
			this.labPwd.Size = new System.Drawing.Size(35, 12);
			this.labPwd.Text = "密码:";
			this.txtPwd.Location = new System.Drawing.Point(225, 117);
			this.txtPwd.Name = "txtPwd";
			this.txtPwd.PasswordChar = '*';
			this.txtPwd.Size = new System.Drawing.Size(160, 21);
			this.txtPwd.TabIndex = 4;
			this.btnLock.Location = new System.Drawing.Point(225, 144);
			this.btnLock.Name = "btnLock";
			this.btnLock.Size = new System.Drawing.Size(160, 23);
			this.btnLock.TabIndex = 5;
			this.btnLock.Text = "加锁/解锁";
			this.btnLock.Click += new System.EventHandler(this.btnLock_Click);
			this.labHotKey.AutoSize = true;
			this.labHotKey.Location = new System.Drawing.Point(12, 210);
			this.labHotKey.Name = "labHotKey";
			this.labHotKey.Size = new System.Drawing.Size(35, 12);
			this.labHotKey.Text = "热键:";
			this.cmbFuncKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFuncKey.Location = new System.Drawing.Point(55, 206);
			this.cmbFuncKey.Name = "cmbFuncKey";
			this.cmbFuncKey.Size = new System.Drawing.Size(80, 20);
			this.cmbFuncKey.TabIndex = 6;
			this.labPlus.AutoSize = true;
			this.labPlus.Location = new System.Drawing.Point(142, 210);
			this.labPlus.Name = "labPlus";
			this.labPlus.Size = new System.Drawing.Size(11, 12);
			this.labPlus.Text = "+";
			this.txtKey.Location = new System.Drawing.Point(160, 206);
			this.txtKey.Name = "txtKey";
			this.txtKey.Size = new System.Drawing.Size(52, 21);
			this.txtKey.TabIndex = 7;
			this.btnOK.Location = new System.Drawing.Point(310, 204);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(397, 240);
			this.Controls.Add(this.lvDocs);
			this.Controls.Add(this.labName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDel);
			this.Controls.Add(this.labPwd);
			this.Controls.Add(this.txtPwd);
			this.Controls.Add(this.btnLock);
			this.Controls.Add(this.labHotKey);
			this.Controls.Add(this.cmbFuncKey);
			this.Controls.Add(this.labPlus);
			this.Controls.Add(this.txtKey);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Docs";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "文档设置";
			this.Load += new System.EventHandler(this.Docs_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}

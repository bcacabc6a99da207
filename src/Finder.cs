/*
 * A reusable search window that holds no search logic: each button raises FindEventHandler with a
 * mode, 1 to search from the start or 0 for the next match, and the box text, and the subscriber
 * does the search. A close by the user or Esc only hides the window, so the same instance and its
 * text are kept for the next time it is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SFNotepad
{
	/// <summary>
	/// 查找窗口
	/// </summary>
	public class Finder : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label	labFind;
		private System.Windows.Forms.TextBox	txtFind;
		private System.Windows.Forms.Button	btnFindNext;
		private System.Windows.Forms.Button	btnFindFirst;

		/// <summary>
		/// 查找事件
		/// </summary>
		/// <param name="type">=1 从头查找,=0 查找下一个</param>
		/// <param name="findText">查找的内容</param>
		public delegate void EventHandler(int type, string findText);
		/// <summary>
		/// Raised only when it has a subscriber; with none, both buttons do nothing.
		/// </summary>
		public event EventHandler FindEventHandler;

		public Finder()
		{
			InitializeComponent();
		}

		///<summary>
		/// 查找的内容
		///</summary>
		public string FindText
		{
			get {return txtFind.Text;}
			set {txtFind.Text = value;}
		}

		/// <summary>
		/// 激活查找窗口,并选中查找内容
		/// </summary>
		public void SetFocusForFinder()
		{
			// Activate brings an already open window forward, and SelectAll lets newly typed text
			// replace the old term.
			this.Activate();
			txtFind.Focus();
			txtFind.SelectAll();
		}

		#region Form 事件
		/// <summary>
		/// 查找下一个
		/// </summary>
		private void btnFindNext_Click(object sender, System.EventArgs e)
		{
			if(FindEventHandler != null) FindEventHandler(0, FindText);
		}
		/// <summary>
		/// 从头查找
		/// </summary>
		private void btnFindFirst_Click(object sender, System.EventArgs e)
		{
			if(FindEventHandler != null) FindEventHandler(1, FindText);
		}
		/// <summary>
		/// 关闭窗口
		/// </summary>
		private void Finder_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// A close by the user only hides the window, so Main can show the same Finder again.
			// Any other close (owner closing, application exit) goes through.
			if(e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}
		protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
		{
			if(keyData == System.Windows.Forms.Keys.Escape)
			{
				// Close goes through Finder_FormClosing as a user close, so Esc hides the window
				// instead of disposing it.
				this.Close();
				return true;
			}
			return base.ProcessDialogKey (keyData);
		}
		#endregion

		#region 自动生成代码
		private void InitializeComponent()
		{
			this.labFind = new System.Windows.Forms.Label();
			this.txtFind = new System.Windows.Forms.TextBox();
			this.btnFindNext = new System.Windows.Forms.Button();
			this.btnFindFirst = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.labFind.AutoSize = true;
			this.labFind.Location = new System.Drawing.Point(12, 15);
			this.labFind.Name = "labFind";
			this.labFind.Size = new System.Drawing.Size(65, 12);
			this.labFind.Text = "查找内容:";
			this.txtFind.Location = new System.Drawing.Point(80, 12);
			this.txtFind.Name = "txtFind";
			this.txtFind.Size = new System.Drawing.Size(190, 21);
			this.txtFind.TabIndex = 0;
			this.btnFindNext.Location = new System.Drawing.Point(280, 10);
			this.btnFindNext.Name = "btnFindNext";
			this.btnFindNext.Size = new System.Drawing.Size(85, 23);
			this.btnFindNext.TabIndex = 1;
			this.btnFindNext.Text = "查找下一个";
			this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
			this.btnFindFirst.Location = new System.Drawing.Point(280, 39);
			this.btnFindFirst.Name = "btnFindFirst";
			this.btnFindFirst.Size = new System.Drawing.Size(85, 23);
			this.btnFindFirst.TabIndex = 2;
			this.btnFindFirst.Text = "从头查找";
			this.btnFindFirst.Click += new System.EventHandler(this.btnFindFirst_Click);
			this.AcceptButton = this.btnFindNext;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(377, 72);
			this.Controls.Add(this.labFind);
			this.Controls.Add(this.txtFind);
			this.Controls.Add(this.btnFindNext);
			this.Controls.Add(this.btnFindFirst);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Finder";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "查找";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Finder_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}

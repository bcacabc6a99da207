/*
 * A fixed dialog that names the program and shows Application.ProductVersion; its one button is
 * both accept and cancel button, so Enter or Esc closes it with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SFNotepad
{
	/// <summary>
	/// 关于
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label	labName;
		private System.Windows.Forms.Label	labVersion;
		private System.Windows.Forms.Button	btnOK;

		public About()
		{
			InitializeComponent();
			labVersion.Text = string.Format("版本: {0}", Application.ProductVersion);
		}

		#region 自动生成代码
		private void InitializeComponent()
		{
			this.labName = new System.Windows.Forms.Label();
			this.labVersion = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.labName.AutoSize = true;
			this.labName.Location = new System.Drawing.Point(20, 20);
			this.labName.Name = "labName";
			this.labName.Size = new System.Drawing.Size(113, 12);
			this.labName.Text = "SFNotepad 记忆本";
			this.labVersion.AutoSize = true;
			this.labVersion.Location = new System.Drawing.Point(20, 45);
			this.labVersion.Name = "labVersion";
			this.labVersion.Size = new System.Drawing.Size(35, 12);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(165, 75);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "确定";
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(252, 110);
			this.Controls.Add(this.labName);
			this.Controls.Add(this.labVersion);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "关于";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}

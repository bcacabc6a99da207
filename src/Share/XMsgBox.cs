/*
 * Wraps MessageBox.Show with fixed Chinese captions and icons: a Yes/No question that returns the
 * user's choice, and OK-only information and warning boxes that return nothing.
 */
using System;
using System.Windows.Forms;

namespace Share
{
	/// <summary>
	/// 消息框
	/// </summary>
	public static class XMsgBox
	{
		/// <summary>
		/// 询问(是/否)
		/// </summary>
		public static DialogResult Question(string text)
		{
			// The caption 询问 is also the title that other code can use to find and answer this box
			// while it is open.
			return MessageBox.Show(text, "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
		/// <summary>
		/// 提示
		/// </summary>
		public static void Info(string text)
		{
			MessageBox.Show(text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		/// <summary>
		/// 警告
		/// </summary>
		public static void Warning(string text)
		{
			MessageBox.Show(text, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}

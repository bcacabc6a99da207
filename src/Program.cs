/*
 * Runs the message loop on a new Main window; Windows Forms needs the STA thread.
 */
using System;
using System.Windows.Forms;

namespace SFNotepad
{
	/// <summary>
	/// 程序入口
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Main());
		}
	}
}

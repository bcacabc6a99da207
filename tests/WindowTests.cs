/*
 * Tests the main window's editing keys, font, colour and word wrap, topmost, transparency, the
 * startup registry value, hiding to the tray, the global hot key and the status bar. Hot keys and
 * typing are delivered as window messages or protected method calls rather than real input.
 * Several tests change a setting, exit and restart, then check that the saved value came back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using SFNotepad;

/// <summary>The editing, format and window jobs of the main window.</summary>
[TestFixture]
public class WindowTests : MainFixture
{
	bool Checked(string item) { return Get<ToolStripMenuItem>(main, item).Checked; }
	/// <summary>A WM_HOTKEY message with id, as Windows would post it to the window.</summary>
	void HotKey(int id) { Call(main, "WndProc", Message.Create(main.Handle, 0x312, (IntPtr)id, IntPtr.Zero)); }

	[Test]
	public void SelectAllAndDateTimeReplacingTheSelection()
	{
		Start();
		Box.Text = "abcdef";
		// Ctrl+A selects all six characters.
		Key(main, Keys.Control | Keys.A);
		Assert.AreEqual(6, Box.SelectionLength);
		Box.Select(2, 2);
		// F5 replaces the selected "cd" with the time, so the two letters kept on each side are
		// cut off to recover it.
		Key(main, Keys.F5);
		string time = Box.Text.Substring(2, Box.Text.Length - 4);
		Assert.AreEqual("ab" + time + "ef", Box.Text);
		Assert.Less((DateTime.Now - DateTime.Parse(time)).TotalSeconds, 5);
		// The caret ends right after the inserted time, at 2 plus its length.
		Assert.AreEqual(2 + time.Length, Box.SelectionStart);
	}

	[Test]
	public void FontBackgroundAndWordWrapAreSetSavedAndRestored()
	{
		Start();
		Font font = new Font(FontFamily.GenericSerif, 14, FontStyle.Bold);
		// The dialog's handler is set up before the menu click that opens it; it picks the font
		// and colour and presses OK.
		Dialog("Font", delegate(FontDialog d) { d.Font = font; d.Color = Color.Red; Click(d, "okButton"); });
		Click(main, "menuItemFont");
		Dialog("Color", delegate(ColorDialog d) { d.Color = Color.Yellow; Click(d, "okButton"); });
		Click(main, "menuItemBack");
		Click(main, "menuItemWordWrap");
		// Colours are compared as ARGB numbers because Color equality also compares names, and the
		// order here matches the list built by format.
		object[] set = { font.Name, 14f, true, Color.Red.ToArgb(), Color.Yellow.ToArgb(), true, true };
		Func<object[]> format = delegate { return new object[] { Box.Font.Name, Box.Font.Size, Box.Font.Bold, Box.ForeColor.ToArgb(), Box.BackColor.ToArgb(), Box.WordWrap, Checked("menuItemWordWrap") }; };
		Assert.AreEqual(set, format());
		Exit();
		Restart();
		Assert.AreEqual(set, format());
		// A second click turns word wrap off in both the box and the menu.
		Click(main, "menuItemWordWrap");
		Assert.IsFalse(Box.WordWrap || Checked("menuItemWordWrap"));
	}

	[Test]
	public void TopMostTogglesAndIsRestored()
	{
		Start();
		Key(main, Keys.Control | Keys.T);
		Assert.IsTrue(main.TopMost && Checked("menuItemTop"));
		Key(main, Keys.Control | Keys.T);
		Assert.IsFalse(main.TopMost || Checked("menuItemTop"));
		// A third toggle leaves it on, so the restart checks that the on state was saved.
		Key(main, Keys.Control | Keys.T);
		Exit();
		Restart();
		Assert.IsTrue(main.TopMost && Checked("menuItemTop"));
	}

	[Test]
	public void TransparencyTakesDigitsAndSetsOpacityWhenTheMenuCloses()
	{
		Start();
		ToolStripMenuItem menu = Get<ToolStripMenuItem>(main, "menuItemTran");
		ToolStripTextBox box = Get<ToolStripTextBox>(main, "menuCtrlTran");
		box.Text = "";
		// Each character is sent as a WM_CHAR message; the letter is not taken, and the box ends
		// at "30", not "35".
		foreach(char typed in "3x5") Call(box.TextBox, "WndProc", Message.Create(box.TextBox.Handle, 0x102, (IntPtr)typed, IntPtr.Zero));
		Assert.AreEqual("30", box.Text);
		Call(menu, "OnDropDownClosed", EventArgs.Empty);
		// A transparency of 30 leaves an opacity of 0.7.
		Assert.AreEqual(0.7, main.Opacity, 0.01);
		// Empty and all-zero input are reset to "0" when the menu closes, and the opacity keeps
		// its last value.
		foreach(string empty in new[] { "", "00" })
		{
			box.Text = empty;
			Call(menu, "OnDropDownClosed", EventArgs.Empty);
			Assert.AreEqual("0", box.Text);
			Assert.AreEqual(0.7, main.Opacity, 0.01);
		}
		// The text is set back to 30 so that exiting saves it.
		box.Text = "30";
		Exit();
		StringAssert.Contains("<Tran value=\"30\" />", Config());
		Restart();
		Assert.AreEqual(0.7, main.Opacity, 0.01);
	}

	[Test]
	public void StartupWritesAndRemovesTheRunValueAndHiddenStartStaysHidden()
	{
		// The Run key is opened once and read again after each click.
		RegistryKey run = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
		Start("<Startup value=\"True\" />");
		Assert.AreEqual(Application.ExecutablePath, run.GetValue("SFNotepad"));
		Click(main, "menuItemStartup");
		Assert.IsNull(run.GetValue("SFNotepad"));
		Click(main, "menuItemStartup");
		Assert.AreEqual(Application.ExecutablePath, run.GetValue("SFNotepad"));
		// This third click removes the value again before hidden start is turned on, so after the
		// restart the window stays hidden and no value is written.
		Click(main, "menuItemStartup");
		Click(main, "menuItemStartupHide");
		Exit();
		Restart();
		Assert.IsFalse(main.Visible);
		Assert.IsTrue(Checked("menuItemStartupHide"));
		Assert.IsNull(run.GetValue("SFNotepad"));
	}

	[Test]
	public void HideClosesOwnedWindowsAndTheTrayShowsTheWindowAgain()
	{
		Start();
		NotifyIcon tray = Get<NotifyIcon>(main, "notifyIcon1");
		Key(main, Keys.Control | Keys.F);
		Form finder = Get<Form>(main, "finder");
		Assert.IsTrue(finder.Visible);
		// Each of the four hide routes also hides the tray icon and the open find window, and the
		// tray's show item brings back the window and the icon.
		foreach(Action hide in new Action[] { delegate { Click(main, "menuItemHide"); }, delegate { Click(main, "menuHide"); },
			delegate { Key(main, Keys.Escape); }, delegate { Click(main, "menuNotifyHide"); } })
		{
			hide();
			Assert.IsFalse(main.Visible || tray.Visible || finder.Visible);
			Click(main, "menuNotifyShow");
			Assert.IsTrue(main.Visible && tray.Visible);
		}
		Click(main, "menuItemHide");
		// A right click on the tray icon leaves the window hidden, and a left click shows it.
		Call(tray, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
		Assert.IsFalse(main.Visible);
		Call(tray, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
		Assert.IsTrue(main.Visible);
		Key(main, Keys.Control | Keys.F);
		Assert.IsTrue(finder.Visible);
		bool shownWhileAbout = false;
		// While the about window is open, the tray's hide item does not hide the main window.
		When("关于", delegate(Form about) { Click(main, "menuNotifyHide"); shownWhileAbout = main.Visible; about.Close(); });
		Click(main, "menuAbout");
		Assert.IsTrue(shownWhileAbout);
	}

	[Test]
	public void HotKeyMessageTogglesTheWindowAndATakenHotKeyTurnsHiddenStartOff()
	{
		// The window starts hidden, and the message id is the key code, so only Q toggles it.
		Start("<HotKey value=\"CTRL,Q\" />", "<StartupHide value=\"True\" />");
		Assert.IsFalse(main.Visible);
		HotKey((int)Keys.X);
		Assert.IsFalse(main.Visible);
		HotKey((int)Keys.Q);
		Assert.IsTrue(main.Visible);
		HotKey((int)Keys.Q);
		Assert.IsFalse(main.Visible);
		// A second window cannot take the same hot key: it warns, shows itself and unticks hidden
		// start.
		Main second = new Main();
		Assert.AreEqual("注册热键失败!", Answered("警告", DialogResult.OK, delegate { second.Show(); Application.DoEvents(); }));
		Assert.IsTrue(second.Visible);
		Assert.IsFalse(Get<ToolStripMenuItem>(second, "menuItemStartupHide").Checked);
		second.Dispose();
		// Once both windows are disposed, a restart registers the hot key with no warning.
		main.Dispose();
		Assert.IsNull(Answered("警告", DialogResult.OK, Restart));
	}

	[Test]
	public void HotKeyOfAnotherShapeFallsBackToAltX()
	{
		// A value without a key part falls back to ALT+X, which then hides the window and is saved
		// on exit.
		Start("<HotKey value=\"CTRL\" />");
		StringAssert.Contains("(当前热键: ALT + X)", main.Text);
		HotKey((int)Keys.X);
		Assert.IsFalse(main.Visible);
		Exit();
		StringAssert.Contains("<HotKey value=\"ALT,X\" />", Config());
	}

	[Test]
	public void StatusBarFollowsTheCaret()
	{
		Start();
		ToolStripItemCollection status = Get<StatusStrip>(main, "statusBar").Items;
		Assert.AreEqual("就绪", status[0].Text);
		Box.Text = "ab\r\ncdef";
		Box.SelectionStart = 0;
		Call(Box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
		string first = status[1].Text;
		// Index 6 is the "e" of "cdef", which is the third column of the next line, past "ab" and
		// the line break.
		Point p = Box.GetPositionFromCharIndex(6);
		Call(Box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X + 1, p.Y + 1, 0));
		// The row is the line as GetLineFromCharIndex counts it (Mono counts from one more than
		// .NET), so it is checked against the first line's.
		int row = int.Parse(first.Substring(first.IndexOf(",第") + 2).TrimEnd('行'));
		Assert.AreEqual("第1列,第" + row + "行", first);
		Assert.AreEqual("第3列,第" + (row + 1) + "行", status[1].Text);
		Box.Text = "x";
		// Replacing the text moves the caret back to the first column of the first line.
		Assert.AreEqual("第1列,第" + row + "行", status[1].Text);
	}
}

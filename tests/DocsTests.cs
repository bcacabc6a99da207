/*
 * Drives the document settings dialog through the real main window and checks what each change
 * does to the tabs, the menus, the shared configuration and the settings file. Each handler runs
 * inside the open modal dialog through When, and message boxes raised inside it are answered
 * through Answered.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using SFNotepad;

[TestFixture]
public class DocsTests : MainFixture
{
	/// <summary>
	/// Replaces the DocsNew node of App.config with two unlocked documents.
	/// </summary>
	const string TwoDocs = "<DocsNew doc1=\"默认文档|0|0\" doc2=\"工作|0|0\" />";

	/// <summary>文档设置 (Ctrl+D), driven by act while it is open.</summary>
	void Docs(Action<Form> act)
	{
		When("文档设置", act);
		// When has to be armed first: the shortcut opens the dialog modally, and Key returns only
		// once the dialog has closed.
		Key(main, Keys.Control | Keys.D);
	}
	static void Select(Form docs, int index)
	{
		Get<ListView>(docs, "lvDocs").Items[index].Selected = true;
	}

	[Test]
	public void AddRefusesEmptyNameAndSurvivesExit()
	{
		Start();
		string refused = null;
		Docs(delegate(Form f)
		{
			// Add with an empty name is refused with a warning; the name is then filled in, so the
			// second add succeeds.
			refused = Answered("警告", DialogResult.OK, delegate { Click(f, "btnAdd"); });
			Get<TextBox>(f, "txtName").Text = "工作";
			Click(f, "btnAdd");
			Click(f, "btnOK");
		});
		Assert.AreEqual("文档名称为空或已存在.", refused);
		// The new document shows up as the second tab and the second menu item once the dialog has
		// closed.
		Assert.AreEqual(2, Tabs.TabPages.Count);
		Assert.AreEqual("工作", Tabs.TabPages[1].Text);
		Assert.AreEqual("工作", Get<ToolStripMenuItem>(main, "menuDocs").DropDownItems[1].Text);
		Exit();
		StringAssert.Contains("doc2=\"工作|0|0\"", Config());
	}

	[Test]
	public void DeleteRemovesTab()
	{
		Start(TwoDocs);
		Docs(delegate(Form f) { Select(f, 1); Click(f, "btnDel"); Click(f, "btnOK"); });
		Assert.AreEqual(1, Tabs.TabPages.Count);
		Assert.AreEqual(1, Globals.AppCfg.DocsNew.Count);
	}

	[Test]
	public void LockNeedsPasswordAndLockedTabRefusesToOpen()
	{
		File.WriteAllText(Path.Combine(Dir, "默认文档.txt"), "默认内容");
		Start(TwoDocs, "<Password value=\"pw\" />");
		string refused = null, lockAfterRefusal = null;
		Docs(delegate(Form f)
		{
			Select(f, 1);
			Get<TextBox>(f, "txtPwd").Text = "bad";
			refused = Answered("警告", DialogResult.OK, delegate { Click(f, "btnLock"); });
			// Read while the dialog is still open, to prove that the wrong password left the flag
			// at 0.
			lockAfterRefusal = Globals.AppCfg.DocsNew[1];
			Get<TextBox>(f, "txtPwd").Text = "pw";
			Click(f, "btnLock");
			Click(f, "btnOK");
		});
		Assert.AreEqual("密码错误!", refused);
		Assert.AreEqual("工作|0|0", lockAfterRefusal);
		Assert.AreEqual("工作|0|1", Globals.AppCfg.DocsNew[1]);
		// Switching to the locked tab is refused, the selection falls back to tab 0, and that
		// tab's file content stays in the box.
		Assert.AreEqual("不能操作当前文档.", Answered("提示", DialogResult.OK, delegate { Tabs.SelectedIndex = 1; Application.DoEvents(); }));
		Assert.AreEqual(0, Tabs.SelectedIndex);
		Assert.AreEqual("默认内容", Box.Text);
	}

	[Test]
	public void HotKeyIsCheckedSavedAndShownAtNextStart()
	{
		Start();
		string refused = null, told = null;
		bool openAfterRefusal = false;
		Docs(delegate(Form f)
		{
			Get<ComboBox>(f, "cmbFuncKey").SelectedValue = 2;
			Get<TextBox>(f, "txtKey").Text = "Q1";
			refused = Answered("警告", DialogResult.OK, delegate { Click(f, "btnOK"); });
			// The invalid key returns before DialogResult is set, so the dialog must still be
			// visible.
			openAfterRefusal = f.Visible;
			Get<TextBox>(f, "txtKey").Text = "q";
			told = Answered("提示", DialogResult.OK, delegate { Click(f, "btnOK"); });
		});
		Assert.AreEqual("热键无效.", refused);
		Assert.IsTrue(openAfterRefusal);
		Assert.AreEqual("热键将在下次启动时生效.", told);
		Exit();
		StringAssert.Contains("<HotKey value=\"CTRL,Q\" />", Config());
		// The hotkey reaches the title only on a fresh Main, in line with the message that it
		// takes effect at the next start.
		Restart();
		StringAssert.Contains("(当前热键: CTRL + Q)", main.Text);
	}
}

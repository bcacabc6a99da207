/*
 * Covers the main window's document work from end to end: switching tabs, exit questions, memory
 * writes, export, import, drag and drop, backups and the tools menu. Each test writes its own
 * settings through Start, works on .txt files in the program folder, and checks both the files on
 * disk and the text box. Modal questions are answered with Answered or Answering, and file dialogs
 * with Dialog, all armed before the action that opens them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using SFNotepad;

/// <summary>The document and file jobs of the main window.</summary>
[TestFixture]
public class DocumentTests : MainFixture
{
	/// <summary>
	/// The third document has lock flag 1, so switching to it is refused.
	/// </summary>
	const string ThreeDocs = "<DocsNew doc1=\"默认文档|0|0\" doc2=\"工作|0|0\" doc3=\"私人|0|1\" />";
	/// <summary>
	/// A document is the file name.txt directly in the program folder; its backup has the same file
	/// name inside the Backup subfolder.
	/// </summary>
	static string Doc(string name) { return Path.Combine(Dir, name + ".txt"); }
	static string Backup(string name) { return Path.Combine(Dir, "Backup", name); }

	[Test]
	public void SwitchingWritesTheLeftDocumentAndReadsTheEnteredOne()
	{
		File.WriteAllText(Doc("工作"), "工作内容");
		Start(ThreeDocs);
		Box.Text = "默认内容";
		// DoEvents lets the tab change be handled before the file and the box are checked.
		Tabs.SelectedIndex = 1;
		Application.DoEvents();
		Assert.AreEqual("默认内容", File.ReadAllText(Doc("默认文档")));
		Assert.AreEqual("工作内容", Box.Text);
		ToolStripItemCollection menu = Get<ToolStripMenuItem>(main, "menuDocs").DropDownItems;
		// Menu item 2 is the locked document; the refusal leaves tab 1 and its text as they were.
		Assert.AreEqual("不能操作当前文档.", Answered("提示", DialogResult.OK, delegate { menu[2].PerformClick(); }));
		Assert.AreEqual(1, Tabs.SelectedIndex);
		Assert.AreEqual("工作内容", Box.Text);
		menu[0].PerformClick();
		Assert.AreEqual(0, Tabs.SelectedIndex);
		Assert.AreEqual("默认内容", Box.Text);
	}

	[Test]
	public void ExitAskedFromMenuCloseBoxOrTrayAndNoKeepsRunning()
	{
		Start();
		string before = Config();
		Box.Text = "未保存";
		// Each of the three exit paths asks the same question; answering No must leave the window
		// shown, the settings file unchanged and no document written.
		StringAssert.StartsWith("是否确认退出程序?", Answered("询问", DialogResult.No, delegate { Click(main, "menuExit"); }));
		StringAssert.StartsWith("是否确认退出程序?", Answered("询问", DialogResult.No, delegate { main.Close(); }));
		StringAssert.StartsWith("是否确认退出程序?", Answered("询问", DialogResult.No, delegate { Click(main, "menuNotifyExit"); }));
		Assert.IsTrue(main.Visible);
		Assert.AreEqual(before, Config());
		Assert.IsFalse(File.Exists(Doc("默认文档")));
		// Only Yes closes and disposes the window, and the unsaved text is written on the way out.
		Answered("询问", DialogResult.Yes, delegate { Click(main, "menuNotifyExit"); });
		Assert.IsTrue(main.IsDisposed);
		Assert.AreEqual("未保存", File.ReadAllText(Doc("默认文档")));
	}

	[Test]
	public void ExitWritesEverySettingAndTheNextStartOpensTheCurrentDocument()
	{
		File.WriteAllText(Doc("工作"), "工作内容");
		Start(ThreeDocs);
		Tabs.SelectedIndex = 1;
		Application.DoEvents();
		// Turns memory on, so the Memory node is expected as True.
		Click(main, "menuItemMemory");
		Exit();
		string config = Config();
		// StartupDoc 1 records the selected second tab and Memory True records the menu click; the
		// Font node is checked only for its presence, not its value.
		foreach(string node in new[] { "<Rect x=\"100\" y=\"100\" width=\"680\" height=\"480\" />", "<DocsNew doc1=\"默认文档|0|0\" doc2=\"工作|0|0\" doc3=\"私人|0|1\" />",
			"<StartupDoc value=\"1\" />", "<IsTop value=\"False\" />", "<Startup value=\"False\" />", "<StartupHide value=\"False\" />", "<Password value=\"\" />",
			"<HotKey value=\"ALT,X\" />", "<Memory value=\"True\" />", "<Tran value=\"10\" />", "<Font value=\"", "<FontColor value=\"-16777216\" />", "<BackColor value=\"-1\" />", "<WordWrap value=\"False\" />" })
			StringAssert.Contains(node, config);
		// Restart builds a new Main on the written file, which must open tab 1 with its text and
		// show memory checked.
		Restart();
		Assert.AreEqual(1, Tabs.SelectedIndex);
		Assert.AreEqual("工作内容", Box.Text);
		Assert.IsTrue(Get<ToolStripMenuItem>(main, "menuItemMemory").Checked);
	}

	[Test]
	public void SavingAnEmptyDocumentAsksAndNoKeepsTheFile()
	{
		File.WriteAllText(Doc("默认文档"), "旧内容");
		Start();
		Box.Text = "";
		// Answering is used because the question comes up during Exit, which answers only its own
		// exit question.
		System.Collections.Generic.List<string> asked = Answering("空数据写入确认", DialogResult.No);
		Exit();
		StringAssert.StartsWith("检测到写入数据为空", asked[0]);
		// Answering No keeps the old content instead of writing an empty file.
		Assert.AreEqual("旧内容", File.ReadAllText(Doc("默认文档")));
	}

	[Test]
	public void MemoryWritesEveryEditOnlyWhenChecked()
	{
		Start();
		Box.Text = "未记忆";
		Assert.IsFalse(File.Exists(Doc("默认文档")));
		// Memory is a toggle: the first click starts a write on every edit, the second stops it,
		// so the last text never reaches the file.
		Click(main, "menuItemMemory");
		Box.Text = "已记忆";
		Assert.AreEqual("已记忆", File.ReadAllText(Doc("默认文档")));
		Click(main, "menuItemMemory");
		Box.Text = "再未记忆";
		Assert.AreEqual("已记忆", File.ReadAllText(Doc("默认文档")));
	}

	[Test]
	public void ExportProposesTheTitleAndWritesTheText()
	{
		Start(ThreeDocs);
		Tabs.SelectedIndex = 1;
		Application.DoEvents();
		Box.Text = "导出内容";
		string proposed = null;
		// Armed before the shortcut; the proposed name is read from the file name box before it is
		// replaced by a path in the program folder.
		Dialog("Save As", delegate(SaveFileDialog d)
		{
			proposed = Get<ComboBox>(d, "fileNameComboBox").Text;
			Get<ComboBox>(d, "fileNameComboBox").Text = Doc("导出");
			Click(d, "openSaveButton");
		});
		Key(main, Keys.Control | Keys.E);
		// The proposed file name is the title of the current tab, 工作.
		Assert.AreEqual("工作", proposed);
		Assert.AreEqual("导出内容", File.ReadAllText(Doc("导出")));
	}

	/// <summary>Ctrl+I on file, with the question answered answer.</summary>
	string Import(string file, DialogResult answer)
	{
		// The open dialog is armed first, then Answered arms the question and presses Ctrl+I; the
		// result is the question text, or null when none came up.
		Dialog("Open", delegate(OpenFileDialog d) { Get<ComboBox>(d, "fileNameComboBox").Text = file; Click(d, "openSaveButton"); });
		return Answered("询问", answer, delegate { Key(main, Keys.Control | Keys.I); });
	}

	[Test]
	public void ImportAsksBeforeReplacingTheText()
	{
		File.WriteAllText(Doc("导入"), "导入内容");
		Start();
		Box.Text = "原内容";
		Assert.AreEqual("将会覆盖当前文档内容.是否继续?", Import(Doc("导入"), DialogResult.No));
		Assert.AreEqual("原内容", Box.Text);
		// Only Yes replaces the box text with the file's content.
		Import(Doc("导入"), DialogResult.Yes);
		Assert.AreEqual("导入内容", Box.Text);
	}

	[Test]
	public void DroppedFileReplacesTheTextAfterTheQuestion()
	{
		File.WriteAllText(Doc("拖放"), "拖放内容");
		Start();
		Box.Text = "原内容";
		// A drop that carries one file path; OnDragDrop is then called on the text box through
		// reflection.
		DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { Doc("拖放") }), 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy);
		// Call pumps events after the drop, so the question is asked and answered within it.
		StringAssert.StartsWith("是否需要打开", Answered("询问", DialogResult.No, delegate { Call(Box, "OnDragDrop", drop); }));
		Assert.AreEqual("原内容", Box.Text);
		Answered("询问", DialogResult.Yes, delegate { Call(Box, "OnDragDrop", drop); });
		Assert.AreEqual("拖放内容", Box.Text);
	}

	[Test]
	public void BackupAllAsksForEachExistingCopyAndCancelStops()
	{
		// Four documents, three of which already have a backup, so the overwrite question can come
		// up three times.
		Start("<DocsNew doc1=\"甲|0|0\" doc2=\"乙|0|0\" doc3=\"丙|0|0\" doc4=\"丁|0|0\" />");
		foreach(string name in new[] { "甲", "乙", "丙", "丁" }) File.WriteAllText(Doc(name), "新" + name);
		Directory.CreateDirectory(Path.Combine(Dir, "Backup"));
		foreach(string name in new[] { "甲.txt", "乙.txt", "丙.txt" }) File.WriteAllText(Backup(name), "旧");
		// Yes, No and Cancel go to 甲, 乙 and 丙 in turn; Cancel ends the run, so 丁 is never copied.
		System.Collections.Generic.List<string> asked = Answering("询问", DialogResult.Yes, DialogResult.No, DialogResult.Cancel);
		Assert.AreEqual("备份完成!", Answered("提示", DialogResult.OK, delegate { Click(main, "menuItemBkDocs"); }));
		Assert.AreEqual("文档备份文件 [甲] 已存在.是否需要覆盖?", asked[0]);
		Assert.AreEqual(3, asked.Count);
		// Only 甲 was overwritten; 乙 was declined and 丙 cancelled.
		Assert.AreEqual(new[] { "新甲", "旧", "旧" }, new[] { File.ReadAllText(Backup("甲.txt")), File.ReadAllText(Backup("乙.txt")), File.ReadAllText(Backup("丙.txt")) });
		Assert.IsFalse(File.Exists(Backup("丁.txt")));
	}

	[Test]
	public void BackupAllFailsAndLogsWhenADocumentHasNoFile()
	{
		Start("<DocsNew doc1=\"甲|0|0\" doc2=\"乙|0|0\" />");
		File.WriteAllText(Doc("甲"), "甲");
		// 乙 has no file, so the backup fails after 甲 has been copied, and the failure is written
		// to the log.
		Assert.AreEqual("备份失败!", Answered("警告", DialogResult.OK, delegate { Click(main, "menuItemBkDocs"); }));
		Assert.AreEqual("甲", File.ReadAllText(Backup("甲.txt")));
		StringAssert.Contains("备份失败!", File.ReadAllText(Path.Combine(Dir, "AppLog.log")));
		// WriteLog combines a relative name with Application.StartupPath, so AppLog.log ends up in
		// the program folder checked above.
		Assert.AreEqual("AppLog.log", Globals.AppLog);
	}

	[Test]
	public void ConfigBackupCopiesTheSettingsAndAsksBeforeOverwriting()
	{
		Start();
		// The backup copy is named after the settings file, which is the executable's file name
		// plus .config.
		string copy = Backup(Path.GetFileName(Application.ExecutablePath) + ".config");
		Assert.AreEqual("备份完成!", Answered("提示", DialogResult.OK, delegate { Click(main, "menuItemConfig"); }));
		Assert.AreEqual(Config(), File.ReadAllText(copy));
		File.WriteAllText(copy, "旧");
		Assert.AreEqual("配置备份文件已存在.是否需要覆盖?", Answered("询问", DialogResult.No, delegate { Click(main, "menuItemConfig"); }));
		Assert.AreEqual("旧", File.ReadAllText(copy));
		// Answering is armed for the completion notice because Answered only covers the question.
		Answering("提示", DialogResult.OK);
		Answered("询问", DialogResult.Yes, delegate { Click(main, "menuItemConfig"); });
		Assert.AreEqual(Config(), File.ReadAllText(copy));
	}

	[Test]
	public void ToolsMenuListsToolsInOrderAndRunsTheirCommands()
	{
		string script = Path.Combine(Dir, "tool.sh");
		// A shell script that writes a marker file; chmod makes it executable, so this test needs
		// a Unix-like system.
		File.WriteAllText(script, "#!/bin/sh\necho ran > \"" + Path.Combine(Dir, "tool.out") + "\"\n");
		System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
		File.Delete(Path.Combine(Dir, "tool.out"));
		// The second tool has no name part, and its command is expected as the menu text.
		Start("<Tools tool1=\"写入|" + script + "\" tool2=\"/bin/true\" tool3=\"丙|/bin/true\" />");
		ToolStripItemCollection tools = Get<ToolStripMenuItem>(main, "menuTools").DropDownItems;
		Assert.AreEqual(new[] { "写入", "/bin/true", "丙" }, new[] { tools[0].Text, tools[1].Text, tools[2].Text });
		tools[0].PerformClick();
		// The tool runs as its own process, so the test polls for the marker up to 50 times, 100
		// ms apart, about five seconds in all.
		for(int i = 0; i < 50 && !File.Exists(Path.Combine(Dir, "tool.out")); i++) System.Threading.Thread.Sleep(100);
		Assert.AreEqual("ran\n", File.ReadAllText(Path.Combine(Dir, "tool.out")));
	}
}

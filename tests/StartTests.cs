/*
 * Starts the window with three documents in the settings and checks that the tabs and the document
 * menu list them in order, that the startup document is selected and shows the file written first,
 * and that no log file appears.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

[TestFixture]
public class StartTests : MainFixture
{
	[Test]
	public void StartShowsDocumentsAndStartupDoc()
	{
		File.WriteAllText(Path.Combine(Dir, "工作.txt"), "工作内容");
		// StartupDoc 1 is an index into the documents, so it picks the second document.
		Start("<DocsNew doc1=\"默认文档|0|0\" doc2=\"工作|0|0\" doc3=\"私人|0|1\" />", "<StartupDoc value=\"1\" />");
		Assert.AreEqual(new[] { "默认文档", "工作", "私人" }, new[] { Tabs.TabPages[0].Text, Tabs.TabPages[1].Text, Tabs.TabPages[2].Text });
		ToolStripItemCollection menu = Get<ToolStripMenuItem>(main, "menuDocs").DropDownItems;
		Assert.AreEqual(new[] { "默认文档", "工作", "私人" }, new[] { menu[0].Text, menu[1].Text, menu[2].Text });
		Assert.AreEqual(1, Tabs.SelectedIndex);
		Assert.AreEqual("工作内容", Box.Text);
		StringAssert.Contains("(当前热键: ALT + X)", main.Text);
		Assert.IsFalse(File.Exists(Path.Combine(Dir, "AppLog.log")), "every setting parses");
	}
}

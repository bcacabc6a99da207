/*
 * Tests the find window on the text abc x abc, with the caret placed at the start before each
 * test.
 */
using System;
using System.Windows.Forms;
using NUnit.Framework;

[TestFixture]
public class FinderTests : MainFixture
{
	Form finder;

	[SetUp]
	public void StartWithText()
	{
		Start();
		// finder is a private field of Main, so each test works on the one instance that is shown,
		// hidden and shown again.
		finder = Get<Form>(main, "finder");
		Box.Text = "abc x abc";
		Box.Select(0, 0);
	}
	void AssertSelected(int start)
	{
		Assert.AreEqual(start, Box.SelectionStart);
		Assert.AreEqual(3, Box.SelectionLength);
	}

	[Test]
	public void FindNextThenNotFoundThenFromStart()
	{
		Key(main, Keys.Control | Keys.F);
		Assert.IsTrue(finder.Visible);
		Get<TextBox>(finder, "txtFind").Text = "abc";
		Button next = (Button)finder.AcceptButton;
		next.PerformClick();
		AssertSelected(0);
		next.PerformClick();
		// The second match starts at 6, the index of the second abc in abc x abc.
		AssertSelected(6);
		// A third search finds nothing, reports it, and leaves the last match selected.
		Assert.AreEqual("未查找到匹配结果!", Answered("提示", DialogResult.OK, next.PerformClick));
		AssertSelected(6);
		Click(finder, "btnFindFirst");
		AssertSelected(0);
	}

	[Test]
	public void F3OpensFinderUntilSomethingIsSearched()
	{
		Key(main, Keys.F3);
		Assert.IsTrue(finder.Visible);
		Box.Select(0, 3);
		finder.Close();
		// With abc selected, F3 finds the next abc at 6 without showing the window.
		Key(main, Keys.F3);
		Assert.IsFalse(finder.Visible);
		AssertSelected(6);
	}

	[Test]
	public void ClosedFinderOpensAgainAndExitGoesThroughIt()
	{
		Key(main, Keys.Control | Keys.F);
		Key(finder, Keys.Escape);
		Assert.IsFalse(finder.Visible);
		// Esc hides the window rather than disposing it, so the same Finder can be shown again.
		Assert.IsFalse(finder.IsDisposed);
		Key(main, Keys.Control | Keys.F);
		Assert.IsTrue(finder.Visible);
		finder.Close();
		Key(main, Keys.Control | Keys.F);
		Get<TextBox>(finder, "txtFind").Text = "x";
		Click(finder, "btnFindNext");
		Assert.AreEqual(4, Box.SelectionStart);
		Exit();
		Assert.IsTrue(main.IsDisposed);
	}
}

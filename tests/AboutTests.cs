/*
 * Opens About from the menu and checks, while it is open, that it shows the version and is modal
 * over the main window.
 */
using System;
using System.Windows.Forms;
using NUnit.Framework;

[TestFixture]
public class AboutTests : MainFixture
{
	[Test]
	public void AboutShowsVersionModallyAndCloses()
	{
		Start();
		string version = null;
		bool modalOverMain = false;
		// When is armed before the click because the modal dialog holds Click until it closes.
		When("关于", delegate(Form f)
		{
			version = Get<Label>(f, "labVersion").Text;
			modalOverMain = f.Modal && f.Owner == main;
			Click(f, "btnOK");
		});
		Click(main, "menuAbout");
		StringAssert.Contains(Application.ProductVersion, version);
		Assert.IsTrue(modalOverMain);
		foreach(Form f in Application.OpenForms) Assert.AreNotEqual("关于", f.Text);
	}
}

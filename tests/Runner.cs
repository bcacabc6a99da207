using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;
using SFNotepad;

/// <summary>
/// Runs the tests in this process, so that the program's folder (documents, settings file,
/// user32 stand-in) is this exe's folder.
/// </summary>
public static class Runner
{
	[STAThread]
	public static int Main()
	{
		int rc = NUnit.ConsoleRunner.Runner.Main(new string[] { Assembly.GetExecutingAssembly().Location, "-domain=None", "-nologo" });
		XmlDocument doc = new XmlDocument();
		doc.Load("TestResult.xml");
		XmlElement res = doc.DocumentElement;
		int total = int.Parse(res.GetAttribute("total")), bad = int.Parse(res.GetAttribute("errors")) + int.Parse(res.GetAttribute("failures"));
		Console.WriteLine("{0} passed, {1} failed", total - bad, bad);
		return rc;
	}
}

/// <summary>
/// The real Main, started on a settings file of the test's own, shown, with its dialogs answered
/// from a timer while they are modal.
/// </summary>
public class MainFixture
{
	protected static readonly string Dir = Application.StartupPath;
	protected Main main;
	Timer guard;

	[SetUp]
	public void Clean()
	{
		// A dialog that no test answers is cancelled once it stays open for two sweeps, so a
		// failing test fails instead of hanging.
		System.Collections.ArrayList seen = new System.Collections.ArrayList();
		guard = new Timer();
		guard.Interval = 3000;
		guard.Tick += delegate
		{
			System.Collections.ArrayList open = new System.Collections.ArrayList();
			foreach(Form f in Application.OpenForms) if(f.Modal) open.Add(f);
			foreach(Form f in open) if(seen.Contains(f)) f.DialogResult = DialogResult.Cancel;
			seen = open;
		};
		guard.Start();
		foreach(string file in Directory.GetFiles(Dir, "*.txt")) File.Delete(file);
		if(Directory.Exists(Path.Combine(Dir, "Backup"))) Directory.Delete(Path.Combine(Dir, "Backup"), true);
		File.Delete(Path.Combine(Dir, "AppLog.log"));
	}
	[TearDown]
	public void End()
	{
		guard.Dispose();
		Dispose();
	}
	void Dispose()
	{
		// Under Mono, forms that Main owns outlive it.
		foreach(Form f in new System.Collections.ArrayList(Application.OpenForms)) f.Dispose();
		if(main != null) main.Dispose();
		main = null;
	}
	/// <summary>App.config with the given nodes in place of its own, then a start.</summary>
	protected void Start(params string[] nodes)
	{
		string xml = File.ReadAllText(Path.Combine(Dir, "App.config"));
		foreach(string node in nodes) xml = Regex.Replace(xml, "<" + Regex.Match(node, @"\w+").Value + " .*?/>", node);
		File.WriteAllText(Application.ExecutablePath + ".config", xml);
		Restart();
	}
	/// <summary>A new start of the program on the settings file as it is.</summary>
	protected void Restart()
	{
		Dispose();
		Globals.AppCfg = new Globals.APP_CFG();
		Globals.AppCfg.Init();
		main = new Main();
		main.Show();
		Application.DoEvents();
	}
	/// <summary>退出, answered 是.</summary>
	protected void Exit()
	{
		Answered("询问", DialogResult.Yes, delegate { Click(main, "menuExit"); });
	}
	/// <summary>Runs action, answering the message box titled title that it opens; its text, or null when none opened.</summary>
	protected static string Answered(string title, DialogResult answer, Action action)
	{
		string said = null;
		Timer timer = When(title, delegate(Form box) { said = Text(box); box.DialogResult = answer; });
		action();
		timer.Dispose();
		return said;
	}
	protected static T Get<T>(object owner, string field)
	{
		return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}
	protected static void Click(object owner, string item)
	{
		object o = Get<object>(owner, item);
		if(o is Button) ((Button)o).PerformClick(); else ((ToolStripItem)o).PerformClick();
		Application.DoEvents();
	}
	/// <summary>A key pressed in form: a menu shortcut, else the form's dialog key handling.</summary>
	protected static void Key(Form form, Keys keys)
	{
		if(!(bool)typeof(ToolStripManager).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Message.Create(form.Handle, 0x100, IntPtr.Zero, IntPtr.Zero), keys }))
			typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { keys });
		Application.DoEvents();
	}
	/// <summary>A message box's text.</summary>
	protected static string Text(Form box)
	{
		return Get<string>(box, "msgbox_text");
	}
	/// <summary>Answers the next visible window titled title with answer, once it is open.</summary>
	protected static Timer When(string title, Action<Form> answer)
	{
		Timer timer = new Timer();
		timer.Interval = 100;
		timer.Tick += delegate
		{
			Form found = null;
			foreach(Form f in Application.OpenForms) if(f.Visible && f.Text == title) found = f;
			if(found == null) return;
			timer.Dispose();
			answer(found);
		};
		timer.Start();
		return timer;
	}
}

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
	protected TextBox Box { get { return Get<TextBox>(main, "txtBox"); } }
	protected TabControl Tabs { get { return Get<TabControl>(main, "tabctrlCatalog"); } }
	Timer guard;
	/// <summary>Answering timers, stopped after each test so that none answers the next one.</summary>
	static System.Collections.Generic.List<Timer> timers = new System.Collections.Generic.List<Timer>();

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
		foreach(Timer timer in timers) timer.Dispose();
		timers.Clear();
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
		Type t = owner.GetType();
		while(t.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance) == null) t = t.BaseType;
		return (T)t.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}
	/// <summary>Calls a method that is not public, declared in owner's class or a base class.</summary>
	protected static object Call(object owner, string method, params object[] args)
	{
		Type t = owner.GetType();
		while(t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly) == null) t = t.BaseType;
		object result = t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Invoke(owner, args);
		Application.DoEvents();
		return result;
	}
	/// <summary>The settings file as it is now.</summary>
	protected static string Config()
	{
		return File.ReadAllText(Application.ExecutablePath + ".config");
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
	/// <summary>Answers the message boxes titled title, one answer each in turn; their texts.</summary>
	protected static System.Collections.Generic.List<string> Answering(string title, params DialogResult[] answers)
	{
		System.Collections.Generic.List<string> said = new System.Collections.Generic.List<string>();
		Timer timer = new Timer();
		timers.Add(timer);
		timer.Interval = 100;
		timer.Tick += delegate
		{
			foreach(Form f in new System.Collections.ArrayList(Application.OpenForms))
				if(f.Visible && f.Text == title && f.DialogResult == DialogResult.None && said.Count < answers.Length)
				{
					said.Add(Text(f));
					f.DialogResult = answers[said.Count - 1];
				}
			if(said.Count == answers.Length) timer.Dispose();
		};
		timer.Start();
		return said;
	}
	/// <summary>Runs answer on the file, font or colour dialog titled title once it is open.</summary>
	protected static void Dialog<T>(string title, Action<T> answer) where T : CommonDialog
	{
		When(title, delegate(Form f) { answer(Get<T>(f, "owner")); });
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
		timers.Add(timer);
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

using System.Reflection;

[assembly: AssemblyTitle("SFNotepad 记忆本")]
[assembly: AssemblyProduct("SFNotepad 记忆本")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

using System.Reflection;

[assembly: AssemblyFileVersion("5.1.0.46403")]
[assembly: AssemblyVersion("5.1.0.46403")]

using System.Reflection;

[assembly: AssemblyTitle("CryptoToolUI")]
[assembly: AssemblyDescription("Licensed for use with the command-line crypto tool.")]
[assembly: AssemblyProduct("CryptoToolUI")]
[assembly: AssemblyCopyright("Copyright © CryptoToolUI developers 2026")]
[assembly: AssemblyTrademark("All rights reserved.")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

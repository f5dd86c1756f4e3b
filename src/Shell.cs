using System;
using System.IO;
using System.Reflection;

namespace CryptoToolUI
{
    /// <summary>
    /// Facts about the running program, read from its own assembly attributes.
    /// </summary>
    public class Shell
    {
        private static readonly Shell instance = new Shell();

        private readonly Assembly assembly = Assembly.GetExecutingAssembly();

        public static Shell Instance
        {
            get { return instance; }
        }

        public string AssemblyVersion
        {
            get { return assembly.GetName().Version.ToString(); }
        }

        public string AssemblyLicence
        {
            get { return GetAttribute<AssemblyDescriptionAttribute>().Description; }
        }

        public string CopyRightInfo
        {
            get { return GetAttribute<AssemblyCopyrightAttribute>().Copyright; }
        }

        public string RightInfo
        {
            get { return GetAttribute<AssemblyTrademarkAttribute>().Trademark; }
        }

        // The program's folder, ending with a separator so a file name can be appended as is.
        public string HelpFilePath
        {
            get { return Path.GetDirectoryName(assembly.Location) + Path.DirectorySeparatorChar; }
        }

        private T GetAttribute<T>() where T : Attribute
        {
            return (T)Attribute.GetCustomAttribute(assembly, typeof(T));
        }
    }
}

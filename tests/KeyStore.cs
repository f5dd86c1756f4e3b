using System;
using System.IO;

namespace CryptoToolUI.Tests
{
    // A key store in a new temp folder. ViewModel joins the store and a group with "\\", as on
    // Windows, so each group is made twice: as a real subfolder, which lists it, and under the
    // literal joined name, which holds its key files.
    public static class KeyStore
    {
        public static string Create(string folder, params string[] groups)
        {
            string store = Path.Combine(folder, "store");
            foreach (string group in groups)
            {
                Directory.CreateDirectory(Path.Combine(store, group));
                Directory.CreateDirectory(store + "\\" + group);
                File.WriteAllText(Path.Combine(store + "\\" + group, group + "-key"), "key of " + group);
            }
            return store;
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "CryptoToolUITests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}

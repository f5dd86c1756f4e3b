// A stand-in for the command-line crypto tool, which is outside code and not shipped here. It
// takes the tool's command line and gives its exit codes, and it encrypts for real, but its
// output format is its own:
// CryptoTool -src <zip> -keys <group folder> -dest <folder> -suffix <text> -activation yyyyMMdd
//            [-expiry yyyyMMdd] [-line N] [-debug]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CryptoTool
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int index = 0; index < args.Length; index++)
            {
                options[args[index]] = (args[index] != "-debug" && index + 1 < args.Length) ? args[++index] : string.Empty;
            }
            bool debug = options.ContainsKey("-debug");

            // The pattern is put together in the temp folder before it is copied to its place.
            string tempFolder = Path.GetTempPath();
            if (!Directory.Exists(tempFolder))
            {
                return 2;
            }

            DateTime activation;
            DateTime expiry = DateTime.MaxValue;
            if (!TryParseDate(Get(options, "-activation"), out activation)
                || (options.ContainsKey("-expiry") && (!TryParseDate(options["-expiry"], out expiry) || expiry < activation)))
            {
                return 3;
            }

            string keyFolder = Get(options, "-keys");
            if (keyFolder == null || !Directory.Exists(keyFolder))
            {
                return 4;
            }
            string[] keyFiles = Directory.GetFiles(keyFolder);
            if (keyFiles.Length == 0)
            {
                return 5;
            }

            string source = Get(options, "-src");
            Dictionary<string, byte[]> patternFiles = new Dictionary<string, byte[]>();
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(source))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries.Where(entry => entry.Name.Length > 0))
                    {
                        using (Stream stream = entry.Open())
                        using (MemoryStream content = new MemoryStream())
                        {
                            stream.CopyTo(content);
                            patternFiles[entry.FullName] = content.ToArray();
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is ArgumentException || ex is UnauthorizedAccessException)
            {
                // Missing, unreadable, or not a zip file.
                return 6;
            }
            if (CountFiles(patternFiles.Keys, ".sin") > 1)
            {
                return 8;
            }
            if (CountFiles(patternFiles.Keys, ".jac") > 1)
            {
                return 9;
            }

            string destination = Get(options, "-dest");
            if (!Directory.Exists(destination))
            {
                return 7;
            }

            int startLine;
            if (!int.TryParse(Get(options, "-line"), out startLine))
            {
                startLine = 1;
            }
            string header = "Activation: " + activation.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "\n"
                + "Expiry: " + (options.ContainsKey("-expiry") ? expiry.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : "none") + "\n";
            string output = Path.Combine(destination,
                Path.GetFileNameWithoutExtension(source) + Get(options, "-suffix") + ".zip");
            string tempFile = Path.Combine(tempFolder, Guid.NewGuid().ToString("N") + ".zip");
            try
            {
                using (ZipArchive zip = ZipFile.Open(tempFile, ZipArchiveMode.Create))
                {
                    foreach (string keyFile in keyFiles)
                    {
                        byte[] key;
                        using (SHA256 sha = SHA256.Create())
                        {
                            key = sha.ComputeHash(File.ReadAllBytes(keyFile));
                        }
                        foreach (KeyValuePair<string, byte[]> patternFile in patternFiles)
                        {
                            // Only a Sintral file keeps its lines before the start line plain.
                            int plainLength = IsOfType(patternFile.Key, ".sin") ? GetLineOffset(patternFile.Value, startLine) : 0;
                            string entryName = Path.GetFileName(keyFile) + "/" + patternFile.Key;
                            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(entryName).Open(), new UTF8Encoding(false)))
                            {
                                writer.Write(header);
                                writer.Write(Encoding.UTF8.GetString(patternFile.Value, 0, plainLength));
                                writer.Write("Encrypted: " + Encrypt(key, patternFile.Value, plainLength) + "\n");
                            }
                            if (debug)
                            {
                                Console.WriteLine("Encrypted {0} for machine key {1}", patternFile.Key, Path.GetFileName(keyFile));
                            }
                        }
                    }
                }
                File.Copy(tempFile, output, true);
            }
            catch (Exception ex) when (ex is IOException || ex is ArgumentException || ex is UnauthorizedAccessException || ex is NotSupportedException)
            {
                return 7;
            }
            finally
            {
                File.Delete(tempFile);
            }
            Console.WriteLine("Read {0} files, encrypted {1} for {2} machine keys into {3}",
                patternFiles.Count, patternFiles.Count * keyFiles.Length, keyFiles.Length, output);
            return 0;
        }

        private static string Get(Dictionary<string, string> options, string name)
        {
            string value;
            return options.TryGetValue(name, out value) ? value : null;
        }

        private static bool TryParseDate(string text, out DateTime date)
        {
            return DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        private static bool IsOfType(string fileName, string extension)
        {
            return string.Equals(Path.GetExtension(fileName), extension, StringComparison.OrdinalIgnoreCase);
        }

        private static int CountFiles(IEnumerable<string> fileNames, string extension)
        {
            return fileNames.Count(fileName => IsOfType(fileName, extension));
        }

        // The offset where the given line (counted from 1) begins, or the length when the content
        // has fewer lines.
        private static int GetLineOffset(byte[] content, int line)
        {
            int offset = 0;
            for (int count = 1; count < line && offset < content.Length; offset++)
            {
                if (content[offset] == (byte)'\n')
                {
                    count++;
                }
            }
            return offset;
        }

        // AES with the machine key, its IV written before the cipher text, in base 64.
        private static string Encrypt(byte[] key, byte[] content, int offset)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                using (MemoryStream encrypted = new MemoryStream())
                {
                    encrypted.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(encrypted, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        crypto.Write(content, offset, content.Length - offset);
                    }
                    return Convert.ToBase64String(encrypted.ToArray());
                }
            }
        }
    }
}

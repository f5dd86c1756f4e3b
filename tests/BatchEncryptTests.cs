/*
 * Tests the batch encrypt command on zips built on the fly. They check each zip's exit code and
 * message, where the output goes and the header written into an encrypted entry. The command
 * reports through the dispatcher given to SetDispatcher, so each test runs it via Encrypt, which
 * pumps the current thread's dispatcher until the progress bar is hidden.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Xunit;

namespace CryptoToolUI.Tests
{
    public class BatchEncryptTests
    {
        [Fact]
        public void EachZipGetsTheToolsCodeAndMessage()
        {
            string folder = KeyStore.NewFolder();
            string output = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;
            ViewModel viewModel = new ViewModel();
            viewModel.CryptoTask = new CryptoTask { ActivationDate = new DateTime(2026, 12, 1), IsEncryptionFromBeginning = true, KeyStorePath = KeyStore.Create(folder, "G1"), MachineGroupIndex = 0, TargetPath = output };
            viewModel.PatternNameSuffix = "_enc";
            viewModel.InputItems.Add(new InputItem { Path = MakeZip(folder, "good", "a.sin", "b.jac") });
            // Both zips hold two pattern files, but this one holds two .sin entries; the test
            // expects it to end with code 8 while the first ends with 0.
            viewModel.InputItems.Add(new InputItem { Path = MakeZip(folder, "twice", "a.sin", "b.sin") });

            Encrypt(viewModel);

            Assert.Equal(new[] { 0, 8 }, viewModel.EncryptionResult.Select(result => result.ExitCode));
            // Each message is expected to be the entry of ErrorMessageCollection whose index
            // equals the exit code.
            Assert.Equal(new[] { viewModel.ErrorMessageCollection[0], viewModel.ErrorMessageCollection[8] }, viewModel.EncryptionResult.Select(result => result.Message));
            // The output name is the input name plus the suffix: good + _enc + .zip.
            Assert.True(File.Exists(Path.Combine(output, "good_enc.zip")));
            Assert.Equal(100, viewModel.ProgressBarValue);
        }

        [Fact]
        public void WithoutATargetPathTheOutputLiesBesideTheZipWithTheExpiryAndStartLine()
        {
            string folder = KeyStore.NewFolder();
            ViewModel viewModel = new ViewModel();
            // With IsSaveToSource and no TargetPath, the assertions below read the result from
            // pattern.zip in the input's own folder.
            viewModel.CryptoTask = new CryptoTask { ActivationDate = new DateTime(2026, 12, 1), IsSaveToSource = true, KeyStorePath = KeyStore.Create(folder, "G1"), MachineGroupIndex = 0 };
            viewModel.ExpiryDays = "30";
            viewModel.IsEncryptionFromLine = true;
            viewModel.EncryptionStartLine = "2";
            viewModel.InputItems.Add(new InputItem { Path = MakeZip(folder, "pattern", "a.sin") });

            Encrypt(viewModel);

            Assert.Equal(0, viewModel.EncryptionResult.Single().ExitCode);
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(folder, "pattern.zip")))
            using (StreamReader reader = new StreamReader(zip.GetEntry("G1-key/a.sin").Open()))
            {
                string[] lines = reader.ReadToEnd().Split('\n');
                Assert.Equal(new[] { "Activation: 20261201", "Expiry: 20261231", "line 1 of a.sin" }, lines.Take(3));
                Assert.StartsWith("Encrypted: ", lines[3]);
            }
        }

        // Runs Encrypt and pumps this thread's dispatcher until the progress bar is hidden.
        private static void Encrypt(ViewModel viewModel)
        {
            viewModel.SetDispatcher(Dispatcher.CurrentDispatcher);
            DispatcherFrame frame = new DispatcherFrame();
            // The handler is attached before Execute, so a hide raised at any point of the batch
            // ends the frame.
            viewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "IsProgressBarVisible" && !viewModel.IsProgressBarVisible)
                    frame.Continue = false;
            };
            viewModel.BatchEncryptCommand.Execute(null);
            // The bar must already show when Execute returns, or only the timer could end the
            // wait.
            Assert.True(viewModel.IsProgressBarVisible);
            // A batch that never ends stops the wait after a minute, and the test fails.
            using (new Timer(state => viewModel.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => frame.Continue = false)), null, 60000, Timeout.Infinite))
            {
                Dispatcher.PushFrame(frame);
            }
            Assert.False(viewModel.IsProgressBarVisible);
        }

        private static string MakeZip(string folder, string name, params string[] patternFiles)
        {
            string zipFile = Path.Combine(folder, name + ".zip");
            using (ZipArchive zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
            {
                foreach (string patternFile in patternFiles)
                {
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(patternFile).Open()))
                    {
                        // Each entry gets two lines and the first names the file, so lines from
                        // different entries can be told apart.
                        writer.Write("line 1 of " + patternFile + "\nline 2\n");
                    }
                }
            }
            return zipFile;
        }
    }
}

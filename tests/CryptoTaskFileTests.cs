/*
 * Checks that saving a task and loading it back restores every setting, including values derived
 * from them. Also checks that loading a file that is not a task returns false and changes nothing.
 * LoadCryptoTask is called through the concrete command type so the test can read its result.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace CryptoToolUI.Tests
{
    public class CryptoTaskFileTests
    {
        [Fact]
        public void SaveThenLoadRestoresEverySetting()
        {
            string folder = KeyStore.NewFolder();
            string store = KeyStore.Create(folder, "G1", "G2");
            string taskFile = Path.Combine(folder, "task.xml");
            ViewModel saved = new ViewModel();
            saved.CryptoTask = new CryptoTask { ActivationDate = new DateTime(2026, 12, 1), IsEncryptionFromBeginning = true, IsSaveToSource = true, KeyStorePath = store };
            saved.MachineGroup = "G2";
            // Turning the date picker off puts the task in days mode; after loading, the expiry
            // should be derived as 1 December plus 10 days.
            saved.IsExpirationByDatePicker = false;
            saved.ExpiryDays = "10";
            saved.IsEncryptionFromLine = true;
            saved.EncryptionStartLine = "5";
            saved.HasTargetPath = true;
            saved.TargetPath = Path.Combine(folder, "out");
            saved.PatternNameSuffix = "_enc";
            saved.IsDebugging = true;
            saved.InputItems.Add(new InputItem { Path = "a.zip" });
            saved.InputItems.Add(new InputItem { Path = "b.zip" });
            saved.FileName = "task.xml";
            // The load below reads taskFile, the same path set here, so the save is expected to
            // write to FilePath.
            saved.FilePath = taskFile;

            saved.SaveCryptoTaskCommand.Execute(null);
            ViewModel loaded = new ViewModel();
            bool result = ((LoadCryptoTaskCommand)loaded.LoadCryptoTaskCommand).LoadCryptoTask(taskFile);

            Assert.True(result);
            Assert.Equal(new DateTime(2026, 12, 1), loaded.ActivationDate);
            Assert.True(loaded.IsExpirationByDays);
            Assert.Equal("10", loaded.ExpiryDays);
            Assert.Equal(new DateTime(2026, 12, 11), loaded.ExpiryDate);
            Assert.Equal("5", loaded.EncryptionStartLine);
            Assert.True(loaded.HasTargetPath);
            Assert.Equal(Path.Combine(folder, "out"), loaded.TargetPath);
            Assert.Equal("_enc", loaded.PatternNameSuffix);
            Assert.True(loaded.IsDebugging);
            Assert.Equal(new[] { "a.zip", "b.zip" }, loaded.InputItems.Select(item => item.Path));
            Assert.Equal(store, loaded.KeyStorePath);
            Assert.Equal("G2", loaded.MachineGroup);
            // The keys listed are those of the restored group only, as KeyStore.Create made one
            // key file per group.
            Assert.Equal(new[] { "G2-key" }, loaded.MachineKeys);
            Assert.Equal("task.xml", loaded.FileName);
            // A freshly loaded task counts as unedited.
            Assert.False(loaded.IsEdit);
        }

        [Fact]
        public void LoadingAFileThatIsNotATaskLeavesTheCurrentTask()
        {
            string notATask = Path.Combine(KeyStore.NewFolder(), "other.xml");
            // This file is well-formed XML but not a task.
            File.WriteAllText(notATask, "<other />");
            ViewModel viewModel = new ViewModel();
            CryptoTask current = viewModel.CryptoTask;
            viewModel.InputItems.Add(new InputItem { Path = "a.zip" });

            bool result = ((LoadCryptoTaskCommand)viewModel.LoadCryptoTaskCommand).LoadCryptoTask(notATask);

            Assert.False(result);
            // The same instance stays, the input list keeps its item, and FileName keeps its
            // default.
            Assert.Same(current, viewModel.CryptoTask);
            Assert.Single(viewModel.InputItems);
            Assert.Equal(ViewModel.DefaultCryptoTaskFileName, viewModel.FileName);
        }
    }
}

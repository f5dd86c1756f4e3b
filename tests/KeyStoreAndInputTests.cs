/*
 * Tests the input list's Clear command and what ViewModel lists when a CryptoTask is applied. This
 * covers the key store's groups, the chosen group's keys and the two border flags. Several steps
 * first apply a valid store, so that a later empty list shows the groups were cleared rather than
 * never filled.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace CryptoToolUI.Tests
{
    public class KeyStoreAndInputTests
    {
        [Fact]
        public void ClearEmptiesTheInputList()
        {
            ViewModel viewModel = new ViewModel();
            viewModel.InputItems.Add(new InputItem { Path = "a.zip" });
            viewModel.InputItems.Add(new InputItem { Path = "b.zip" });

            viewModel.ClearCommand.Execute(null);

            Assert.Empty(viewModel.InputItems);
            // Emptying the list marks the task as edited.
            Assert.True(viewModel.IsEdit);
        }

        [Fact]
        public void ApplyingATaskListsItsGroupsAndTheChosenGroupsKeys()
        {
            string store = KeyStore.Create(KeyStore.NewFolder(), "G1", "G2");
            ViewModel viewModel = new ViewModel();

            viewModel.CryptoTask = new CryptoTask { KeyStorePath = store, MachineGroupIndex = 1 };

            // Groups are sorted here because the order of a directory listing is not fixed; the
            // chosen group is then read from the same unsorted list the index applies to.
            Assert.Equal(new[] { "G1", "G2" }, viewModel.MachineGroups.OrderBy(group => group));
            string chosen = viewModel.MachineGroups[1];
            Assert.Equal(chosen, viewModel.MachineGroup);
            Assert.Equal(new[] { chosen + "-key" }, viewModel.MachineKeys);
            Assert.False(viewModel.ComboBoxBorderBrushColor);
            // Both flags stay false when a group is selected.
            Assert.False(viewModel.BorderBrushColor);
        }

        [Fact]
        public void ApplyingATaskWhoseKeyStoreNoLongerFitsListsNothingStale()
        {
            string folder = KeyStore.NewFolder();
            string store = KeyStore.Create(folder, "G1");
            string file = Path.Combine(folder, "not-a-folder");
            File.WriteAllText(file, "");
            ViewModel viewModel = new ViewModel();

            // The saved index is above the groups now on disk.
            viewModel.CryptoTask = new CryptoTask { KeyStorePath = store, MachineGroupIndex = 3 };
            Assert.Equal(new[] { "G1" }, viewModel.MachineGroups);
            // No group is chosen when the index falls outside the list.
            Assert.Null(viewModel.MachineGroup);

            // A file, and then a missing folder, in place of the key store list no groups.
            viewModel.CryptoTask = new CryptoTask { KeyStorePath = store, MachineGroupIndex = 0 };
            // Applying the valid store first makes the empty list below show the groups were
            // cleared.
            viewModel.CryptoTask = new CryptoTask { KeyStorePath = file, MachineGroupIndex = 0 };
            Assert.Empty(viewModel.MachineGroups);
            viewModel.CryptoTask = new CryptoTask { KeyStorePath = store, MachineGroupIndex = 0 };
            viewModel.CryptoTask = new CryptoTask { KeyStorePath = Path.Combine(folder, "gone"), MachineGroupIndex = 0 };
            Assert.Empty(viewModel.MachineGroups);
            Assert.Empty(viewModel.MachineKeys);

            // A store without the group chosen before selects none.
            viewModel.CryptoTask = new CryptoTask { KeyStorePath = store, MachineGroupIndex = 0 };
            viewModel.CryptoTask = new CryptoTask { KeyStorePath = KeyStore.Create(KeyStore.NewFolder(), "G9") };
            Assert.Null(viewModel.MachineGroup);
            Assert.Empty(viewModel.MachineKeys);
            // With no group selected, BorderBrushColor turns true.
            Assert.True(viewModel.BorderBrushColor);
        }
    }
}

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
            Assert.True(viewModel.IsEdit);
        }

        [Fact]
        public void ApplyingATaskListsItsGroupsAndTheChosenGroupsKeys()
        {
            string store = KeyStore.Create(KeyStore.NewFolder(), "G1", "G2");
            ViewModel viewModel = new ViewModel();

            viewModel.CryptoTask = new CryptoTask { KeyStorePath = store, MachineGroupIndex = 1 };

            Assert.Equal(new[] { "G1", "G2" }, viewModel.MachineGroups.OrderBy(group => group));
            string chosen = viewModel.MachineGroups[1];
            Assert.Equal(chosen, viewModel.MachineGroup);
            Assert.Equal(new[] { chosen + "-key" }, viewModel.MachineKeys);
            Assert.False(viewModel.ComboBoxBorderBrushColor);
            Assert.False(viewModel.BorderBrushColor);
        }
    }
}

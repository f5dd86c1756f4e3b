using System.Windows;

namespace CryptoToolUI
{
    /// <summary>
    /// Takes a folder dropped on the key store box as the key store.
    /// </summary>
    public class MachineKeyListDropCommand : CommandBase
    {
        public MachineKeyListDropCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            DragEventArgs e = (DragEventArgs)parameter;
            string folder = GetDroppedFolder(e);
            if (folder != null)
            {
                ViewModel.KeyStorePath = folder;
            }
            e.Handled = true;
        }
    }
}

using System.Windows;

namespace CryptoToolUI
{
    /// <summary>
    /// Takes a folder dropped on the output folder box as the output folder.
    /// </summary>
    public class TargetPathDropCommand : CommandBase
    {
        public TargetPathDropCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            DragEventArgs e = (DragEventArgs)parameter;
            string folder = GetDroppedFolder(e);
            if (folder != null)
            {
                ViewModel.TargetPath = folder;
            }
            e.Handled = true;
        }
    }
}

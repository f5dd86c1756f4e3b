using System.Windows;

namespace CryptoToolUI
{
    /// <summary>
    /// Lets one folder be dropped on a path box, and nothing else.
    /// </summary>
    public class MachineKeyListDragEnterCommand : CommandBase
    {
        public MachineKeyListDragEnterCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            DragEventArgs e = (DragEventArgs)parameter;
            e.Effects = GetDroppedFolder(e) != null ? DragDropEffects.Copy : DragDropEffects.None;
            e.Handled = true;
        }
    }
}

using System.Windows;

namespace CryptoToolUI
{
    /// <summary>
    /// Lets zip files be dropped on the input list, and nothing else.
    /// </summary>
    public class ZipFileListDragEnterCommand : CommandBase
    {
        public ZipFileListDragEnterCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            DragEventArgs e = (DragEventArgs)parameter;
            e.Effects = GetDroppedZipFiles(e).Length > 0 ? DragDropEffects.Copy : DragDropEffects.None;
            e.Handled = true;
        }
    }
}

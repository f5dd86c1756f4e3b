/*
 * Adds each dropped zip file to the input list, marking the task as edited when any were added.
 */
using System.Windows;

namespace CryptoToolUI
{
    /// <summary>
    /// Adds the zip files dropped on the input list.
    /// </summary>
    public class ZipFileDropCommand : CommandBase
    {
        public ZipFileDropCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            DragEventArgs e = (DragEventArgs)parameter;
            string[] zipFiles = GetDroppedZipFiles(e);
            foreach (string zipFile in zipFiles)
            {
                ViewModel.InputItems.Add(new InputItem { Path = zipFile });
            }
            // IsEdit changes only when a zip file passed the filter, so dropping folders or other
            // files leaves it as it was.
            if (zipFiles.Length > 0)
            {
                ViewModel.IsEdit = true;
            }
            e.Handled = true;
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace CryptoToolUI
{
    /// <summary>
    /// Base of the commands that act on the main view model. They can always run, so
    /// CanExecuteChanged is never raised.
    /// </summary>
    public abstract class CommandBase : ICommand
    {
        protected CommandBase(ViewModel viewModel)
        {
            this.ViewModel = viewModel;
        }

        public ViewModel ViewModel { get; private set; }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public abstract void Execute(object parameter);

        // The zip files among the paths dropped with a drag event.
        protected static string[] GetDroppedZipFiles(DragEventArgs e)
        {
            return GetDroppedPaths(e).Where(path => File.Exists(path) && string.Equals(Path.GetExtension(path), ".zip", StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        // The folder dropped with a drag event, or null unless one folder alone is dropped.
        protected static string GetDroppedFolder(DragEventArgs e)
        {
            string[] paths = GetDroppedPaths(e);
            return (paths.Length == 1 && Directory.Exists(paths[0])) ? paths[0] : null;
        }

        private static string[] GetDroppedPaths(DragEventArgs e)
        {
            return (e.Data.GetData(DataFormats.FileDrop) as string[]) ?? new string[0];
        }
    }
}

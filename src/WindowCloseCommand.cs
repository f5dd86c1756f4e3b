using System.ComponentModel;
using System.Windows;

namespace CryptoToolUI
{
    /// <summary>
    /// Runs when the main window closes, and offers to save a crypto task with unsaved changes.
    /// </summary>
    public class WindowCloseCommand : CommandBase
    {
        public WindowCloseCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            if (!ViewModel.IsEdit)
            {
                return;
            }
            MessageBoxResult result = MessageBox.Show(string.Format(ViewModel.Translation["SaveChangesQuestion"], ViewModel.FileName), ViewModel.Translation["SaveChangesCaption"], MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Save As cancels the close itself when its dialog is cancelled.
                ViewModel.SaveCryptoTaskCommand.Execute(parameter);
            }
            else if (result == MessageBoxResult.Cancel)
            {
                ((CancelEventArgs)parameter).Cancel = true;
            }
        }
    }
}

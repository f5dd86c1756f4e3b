/*
 * Shows the About window modally over the main window, passing it the shared view model.
 */
using System.Windows;

namespace CryptoToolUI
{
    /// <summary>
    /// Shows the About window over the main window.
    /// </summary>
    public class AboutWindowCommand : CommandBase
    {
        public AboutWindowCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            AboutCryptoToolWindow aboutWindow = new AboutCryptoToolWindow(ViewModel);
            // Owned by the main window, the dialog stays in front of it.
            aboutWindow.Owner = Application.Current.MainWindow;
            aboutWindow.ShowDialog();
        }
    }
}

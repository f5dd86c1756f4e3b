/*
 * Shows the about dialog: the window binds to the view model passed in, so its fields display that
 * model's data, and the OK button only closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using Path = System.IO.Path;
using System.IO;
using System.Windows.Resources;

namespace CryptoToolUI
{
    /// <summary>
    /// Interaction logic for AboutCryptoToolWindow.xaml
    /// </summary>
    public partial class AboutCryptoToolWindow : Window
    {

        public AboutCryptoToolWindow(ViewModel viewModel)
        {
            InitializeComponent();

            this.DataContext = viewModel;
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Serialization;
using Drawing = System.Drawing;//WPF and Windows Forms name control with the same name
using System.Windows.Threading;

namespace CryptoToolUI
{
    public partial class MainWindow : Window
    {
        ViewModel viewModel;
        public MainWindow()
        {

            InitializeComponent();

            // The view model is created before it is set as DataContext, so bindings resolve
            // against it from the start.
            viewModel = new ViewModel();

            this.DataContext = viewModel;

            // The view model gets this window's dispatcher, so it can send work back to the UI
            // thread.
            viewModel.SetDispatcher(this.Dispatcher);
        }
    }
}

/*
 * Main window of the tool: it creates one view model, makes it the data context for every binding
 * and gives it this window's dispatcher. Each handler below only forwards its event arguments to
 * one command on that view model. The behaviour for closing, list selection, drag and drop, text
 * input and lost focus therefore lives in those commands.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Serialization;
using Drawing = System.Drawing;//WPF and Windows Forms name control with the same name
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Input;

namespace CryptoToolUI
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// This is the only view model the window uses, and every handler depends on the
        /// constructor having set it.
        /// </summary>
        ViewModel viewModel;
        public MainWindow()
        {

            InitializeComponent();

            viewModel = new ViewModel();

            this.DataContext = viewModel;

            viewModel.SetDispatcher(this.Dispatcher);
        }

        // Events that carry arguments hand them to the view model's commands.
        private void OnClosing(object sender, CancelEventArgs e) { viewModel.WindowCloseCommand.Execute(e); }
        private void OnSourceListSelectionChanged(object sender, SelectionChangedEventArgs e) { viewModel.SelectedItemsCommand.Execute(e); }
        /// <summary>
        /// DragEventArgs carries the dragged data and the Effects value, so the command can decide
        /// what the drop shows and whether it is accepted.
        /// </summary>
        private void OnSourceListDragEnter(object sender, DragEventArgs e) { viewModel.DragEnterCommand.Execute(e); }
        private void OnSourceListDrop(object sender, DragEventArgs e) { viewModel.FileDropCommand.Execute(e); }
        private void OnExpiryDateLostFocus(object sender, RoutedEventArgs e) { viewModel.DateSetterLostFocus.Execute(e); }
        /// <summary>
        /// Preview input arrives before the text box changes, so a command can refuse a character
        /// by marking the arguments handled.
        /// </summary>
        private void OnExpiryDaysPreviewTextInput(object sender, TextCompositionEventArgs e) { viewModel.ExpiryDaysPreviewInputCommand.Execute(e); }
        private void OnStartLinePreviewTextInput(object sender, TextCompositionEventArgs e) { viewModel.EncryptionFromLinePreviewCommand.Execute(e); }
        private void OnStartLineLostFocus(object sender, RoutedEventArgs e) { viewModel.LostFocusOnEncryptionLineCommand.Execute(e); }
        private void OnKeyStorePathLostFocus(object sender, RoutedEventArgs e) { viewModel.KeyStorePathLostFocus.Execute(e); }
        private void OnKeyStorePathDragEnter(object sender, DragEventArgs e) { viewModel.MachineKeyDragEnterCommand.Execute(e); }
        private void OnKeyStorePathDrop(object sender, DragEventArgs e) { viewModel.MachineKeyDropCommand.Execute(e); }
        private void OnOutputPathLostFocus(object sender, RoutedEventArgs e) { viewModel.OutputPathLostFocusCommand.Execute(e); }
        private void OnOutputPathDragEnter(object sender, DragEventArgs e) { viewModel.OutputPathDragEnterCommand.Execute(e); }
        private void OnOutputPathDrop(object sender, DragEventArgs e) { viewModel.OutputPathDropCommand.Execute(e); }
        private void OnSuffixLostFocus(object sender, RoutedEventArgs e) { viewModel.PatternNameTextBoxLostFocus.Execute(e); }
    }
}

/*
 * Opens the help document with whatever program Windows associates with it, after first checking
 * that the file exists. A missing file or a failed launch is reported in a message box with
 * translated text, and the command then returns without throwing.
 */
using System.IO;
using System.Windows;
using System.ComponentModel;
using CryptoToolUI.Properties;
using System.Diagnostics;


namespace CryptoToolUI
{
    public class HelpWindowCommand : CommandBase
    {
        public HelpWindowCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            // Plain concatenation, so HelpFilePath must end with a directory separator for the
            // file name from the settings to land inside that folder.
            string fullPathFileName = Shell.Instance.HelpFilePath + CryptoToolUI.Properties.Settings.Default["HelpFile"];
            startInfo.FileName = fullPathFileName;
            //Help file never set or missing
            if (!File.Exists(fullPathFileName))
            {
                MessageBox.Show(this.ViewModel.Translation["NoHelpFile"] + startInfo.FileName, this.ViewModel.Translation["HelpWindowCaption"], MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            try
            {
                // With only FileName set, the shell picks the program from the file's association,
                // and a launch failure surfaces as the Win32Exception sorted below.
                Process.Start(startInfo);
            }
            catch (Win32Exception ex)
            {
                // ERROR_NO_ASSOCIATION: no reader is installed for the document, shown here as a
                // reader problem. Any other failure shows the raw exception message.
                if (1155 == ex.NativeErrorCode)
                {
                    MessageBox.Show(this.ViewModel.Translation["ReaderException"], this.ViewModel.Translation["ReaderExceptionCaption"], MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                MessageBox.Show(ex.Message);
            }
        }
    }
}

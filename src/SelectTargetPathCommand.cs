/*
 * Lets the user pick the output folder in a folder browser that opens on the current target path,
 * and stores the choice unless the dialog is cancelled.
 */
using System.Windows;
using CryptoToolUI.Properties;


namespace CryptoToolUI
{
    public class SelectTargetPathCommand : CommandBase
    {
         

        public SelectTargetPathCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            ViewModel.IsOutputLostFocus = false;//OnOutPathTextBoxLostfocus doesn't triggeded on context menu click during validity ,so set if needed.
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.SelectedPath = this.ViewModel.TargetPath;

            System.Windows.Forms.DialogResult res = dlg.ShowDialog();

            // The flag is set back whatever the dialog returns, so the lost-focus flag is true
            // again even after a cancel.
            ViewModel.IsOutputLostFocus = true;

            if (res == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            else
                this.ViewModel.TargetPath = dlg.SelectedPath;        
            
        }

    }
}

namespace CryptoToolUI
{
    public class SelectMachineKeyCommand : CommandBase
    {
        public SelectMachineKeyCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            // The lost-focus flag is cleared so validation stays quiet while the folder dialog is
            // open. It is set again whatever the dialog returns.
            ViewModel.IsKeyStorePathLostFocus = false;
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            // Starts from the current key store, so an empty value opens the dialog at its
            // default location.
            dlg.SelectedPath = this.ViewModel.KeyStorePath;

            System.Windows.Forms.DialogResult res = dlg.ShowDialog();

            ViewModel.IsKeyStorePathLostFocus = true;

            // On cancel KeyStorePath keeps its old value.
            if (res == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            else
                this.ViewModel.KeyStorePath = dlg.SelectedPath;
        }
    }
}

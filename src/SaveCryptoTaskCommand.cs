using System;
using System.Windows;
using System.Xml.Serialization;


namespace CryptoToolUI
{
    /// <summary>
    /// Save writes straight to the known path, and falls back to Save As while the task still has
    /// the default name.
    /// </summary>
    public class SaveCryptoTaskCommand : SaveAsCryptoTaskCommand
    {
        public SaveCryptoTaskCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            // The default file name is the one set in the Save As dialog, so it marks a task that
            // was never saved.
            if (string.Equals(this.ViewModel.FileName, ViewModel.DefaultCryptoTaskFileName))
            {
                base.Execute(parameter);
                return;
            }
            base.SaveCryptoTask(this.ViewModel.FilePath);
        }
    }
}

/*
 * Asks for a file name, confirms before overwriting, records the chosen path and name in the view
 * model and writes the current task as XML. When the window's closing arguments are passed as the
 * parameter, cancelling the dialog or declining the overwrite sets Cancel so the close stops; with
 * a null parameter the command just returns. SaveCryptoTaskCommand reuses SaveCryptoTask to write
 * straight to the stored path.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;


namespace CryptoToolUI
{
    public class SaveAsCryptoTaskCommand : CommandBase
    {
        public SaveAsCryptoTaskCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "CryptoTask (.xml)|*.xml";
            saveFileDialog1.FileName = ViewModel.DefaultCryptoTaskFileName;
            // The built-in prompt is off because the check below shows its own translated warning.
            saveFileDialog1.OverwritePrompt = false;
            bool? result = saveFileDialog1.ShowDialog();

            if (result != true)
            {
                if (parameter != null)
                {
                    CancelEventArgs cancelArgs = parameter as CancelEventArgs;
                    cancelArgs.Cancel = true;
                }
                return;
            }
            else
            {
                if (File.Exists(saveFileDialog1.FileName))
                {
                    MessageBoxResult r = MessageBox.Show(string.Format(this.ViewModel.Translation["AlreadyExistWarning"], saveFileDialog1.FileName), string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (r == MessageBoxResult.No)
                    {
                        if (parameter != null)
                        {
                            CancelEventArgs cancelArgs = parameter as CancelEventArgs;
                            cancelArgs.Cancel = true;
                        }
                        return;
                    }
                }
                
                // FilePath keeps the full path for later saves, while FileName gets only the name
                // part, so it no longer equals the default name.
                ViewModel.FilePath = saveFileDialog1.FileName;
                ViewModel.FileName = saveFileDialog1.SafeFileName;
                SaveCryptoTask(saveFileDialog1.FileName);
            }
        }

        protected void SaveCryptoTask(string fileName)
        {
            string allInputFiles = string.Empty;

            foreach (InputItem item in this.ViewModel.InputItems)
            {
                // Every path gets a trailing comma, so the paths a and b give "a,b,".
                allInputFiles += item.Path + ",";
            }

            this.ViewModel.CryptoTask.InputFiles = allInputFiles;
            this.ViewModel.CryptoTask.ExpiryDate = this.ViewModel.ExpiryDate;
            // A negative index, when no group is chosen, is read back as none.
            this.ViewModel.CryptoTask.MachineGroupIndex = this.ViewModel.MachineGroups.IndexOf(this.ViewModel.MachineGroup);

            // The serializer is built from the runtime type, so a derived task type is written
            // with its own members.
            XmlSerializer serializer = new XmlSerializer(this.ViewModel.CryptoTask.GetType());

            XmlWriter writer = XmlWriter.Create(fileName);

            serializer.Serialize(writer, this.ViewModel.CryptoTask);

            writer.Close();

            // This is reached only when writing succeeds, so a failed save leaves the task marked
            // as edited.
            this.ViewModel.IsEdit = false;
        }
    }
}

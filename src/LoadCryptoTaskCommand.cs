using System;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace CryptoToolUI
{
    /// <summary>
    /// Loads a crypto task from a file the user picks.
    /// </summary>
    public class LoadCryptoTaskCommand : CommandBase
    {
        public LoadCryptoTaskCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "CryptoTask (.xml)|*.xml";
            if (openFileDialog1.ShowDialog() != true)
            {
                return;
            }
            if (!LoadCryptoTask(openFileDialog1.FileName))
            {
                MessageBox.Show(string.Format(ViewModel.Translation["NotCryptoTask"], openFileDialog1.FileName), ViewModel.Translation["LoadCaption"], MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        // Returns false, and leaves the current task as it was, when the file isn't a crypto
        // task.
        public bool LoadCryptoTask(string fileName)
        {
            CryptoTask cryptoTask;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CryptoTask));
                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    cryptoTask = (CryptoTask)serializer.Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return false;
            }

            // Setting the task lists its key store's groups and the chosen group's keys.
            ViewModel.CryptoTask = cryptoTask;
            ViewModel.InputItems.Clear();
            foreach (string path in (cryptoTask.InputFiles ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ViewModel.InputItems.Add(new InputItem { Path = path });
            }
            // The expiry is held as a day count beside the activation date, so it is restored
            // from the saved date.
            ViewModel.ExpiryDate = cryptoTask.ExpiryDate;
            ViewModel.OnPropertyChanged("SelectedExpiryDate");
            ViewModel.FilePath = fileName;
            ViewModel.FileName = Path.GetFileName(fileName);
            ViewModel.IsEdit = false;
            return true;
        }
    }
}

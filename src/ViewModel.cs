using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace CryptoToolUI
{
    public class ViewModel : INotifyPropertyChanged
    {
        //Location of the executing assembly.
        private string assemblyPath;

        //This code is for UI threads to be updated for every million file encrypted.
        private Dispatcher currentDispatcher;

        //This is the translation manager of the current session.
        private TranslationManager translationManager;

        //This is the key store path remembered when a crypto task is applied.
        private string appliedKeyStorePath;

        //This code is for command binding with view by which we call appropriate actions.
        public ICommand EncryptionFromLinePreviewCommand { get; private set; }
        public ICommand SaveAsCryptoTaskCommand { get; private set; }
        public ICommand WindowCloseCommand { get; private set; }
        public ICommand SaveCryptoTaskCommand { get; private set; }
        public ICommand FileDropCommand { get; private set; }
        public ICommand BatchEncryptCommand { get; private set; }
        public ICommand LoadCryptoTaskCommand { get; private set; }
        public ICommand FolderBrowserDialogCommand { get; private set; }
        public ICommand OutputPathLostFocusCommand { get; private set; }
        public ICommand ExpiryDaysPreviewInputCommand { get; set; }
        public ICommand ExpirationDateTextBoxLostFocusCommand { get; private set; }
        public ICommand LostFocusOnEncryptionLineCommand { get; private set; }
        public ICommand EncryptedFileFolderSelectionCommand { get; private set; }
        public ICommand DateSetterLostFocus { get; private set; }
        public ICommand RemoveCommand { get; private set; }
        public ICommand ExitCommand { get; private set; }
        public ICommand EnglishLanguageCommand { get; private set; }
        public ICommand AboutCryptoToolWindowCommand { get; private set; }
        public ICommand ViewHelpCommand { get; private set; }        
        public ICommand ClearCommand { get; private set; }
        public ICommand SelectedItemsCommand { get; private set; }
        public ICommand DragEnterCommand { get; private set; }
        public ICommand KeyStorePathLostFocus { get; private set; }
        public ICommand PatternNameTextBoxLostFocus { get; private set; }        
        public ICommand MachineKeyDragEnterCommand { get; private set; }
        public ICommand MachineKeyDropCommand { get; private set; }
        public ICommand OutputPathDropCommand { get; private set; }
        public ICommand OutputPathDragEnterCommand { get; private set; }
        private bool isKeyStorePathLostFocus;

        public bool IsKeyStorePathLostFocus
        {
            get { return isKeyStorePathLostFocus; }
            set
            {
                isKeyStorePathLostFocus = value;
                OnPropertyChanged("IsKeyStorePathLostFocus");
            }
        }

        public string CopyRightInformation
        {
            get
            {
                return Shell.Instance.CopyRightInfo;
            }
        }

        public string RightInformation
        {
            get
            {
                return Shell.Instance.RightInfo;
            }
        }

        // This is to display the input items in listview.
        private ItemCollection inputItems = new ItemCollection();

        public ItemCollection InputItems
        {
            get { return inputItems; }
        }

        public const string DefaultCryptoTaskFileName = "noname";

        //This is to store the information of crypto task, which has been defined by the user in UI.
        private CryptoTask cryptoTask;

        public CryptoTask CryptoTask
        {
            get { return cryptoTask; }
            set
            {
                cryptoTask = value;
                NotifyPropertyChanged();
            }
        }

        public string VersionInformation
        {
            get
            {
                return Shell.Instance.AssemblyVersion;
            }
        }

        public string LicenceInformation
        {
            get
            {
                return Shell.Instance.AssemblyLicence;
            }
        }

        //This is Zip file drop area context menu 
        private string selectedZipFile;

        //This is Zip file select in drop area
        public bool IsZipFileListContextMenuEnabled
        {
            get
            {
                return !string.IsNullOrEmpty(selectedZipFile);
            }
        }

        //This is the field that validates that the user has lost focus for encryption line.
        private bool isEncryptionStartLineLostFocus = false;
        public bool IsEncryptionStartLineLostFocus
        {
            get { return isEncryptionStartLineLostFocus; }
            set
            {
                isEncryptionStartLineLostFocus = value;
                OnPropertyChanged("IsEncryptionStartLineLostFocus");
            }
        }


        //This is to validate that the user has lost focus for output folder path. 
        private bool isOutputLostFocus = false;
        public bool IsOutputLostFocus
        {
            get { return isOutputLostFocus; }
            set
            {
                isOutputLostFocus = value;
                OnPropertyChanged("IsOutputLostFocus");
            }
        }

        //This is to validate that the encryption crypto task is by date or is expired by days.
        public bool IsExpiryDateByAfterLostFocus
        {
            get { return isExpiryDateByAfterLostFocus; }
            set
            {
                isExpiryDateByAfterLostFocus = value;
                OnPropertyChanged("IsExpiryDateByAfterLostFocus");
            }
        }

        public bool IsPatternTextBoxFoccussed
        {
            get
            {
                return isPatternTextBoxFoccussed;
            }
            set
            {
                isPatternTextBoxFoccussed = value;
                OnPropertyChanged("IsPatternTextBoxFoccussed");
            }
        }

        public string DefaultTaskSuffix { get { return defaultTaskSuffix; } }

        //Creating a ViewModel object.
        public ViewModel()
        {
            // The field is assigned directly rather than through CryptoTask, so the setter's full
            // refresh and group loading do not run before the rest of the object is set up.
            cryptoTask = new CryptoTask();

            this.CryptoTask.ActivationDate = DateTime.Today;

            this.CryptoTask.IsExpirationByDatePicker = true;

            this.CryptoTask.IsEncryptionFromBeginning = true;

            this.CryptoTask.IsSaveToSource = true;

            // The translation manager must be set before PopulateErrorDictionary, which reads the
            // messages through Translation.
            translationManager = TranslationManager.Instance;

            assemblyPath = Assembly.GetExecutingAssembly().Location;

            FileName = DefaultCryptoTaskFileName;
            
            FileDropCommand = new ZipFileDropCommand(this);

            this.BatchEncryptCommand = new BatchEncryptCommand(this);

            this.SaveCryptoTaskCommand = new SaveCryptoTaskCommand(this);

            this.LoadCryptoTaskCommand = new LoadCryptoTaskCommand(this);

            this.WindowCloseCommand = new WindowCloseCommand(this);

            this.SaveAsCryptoTaskCommand = new SaveAsCryptoTaskCommand(this);

            FolderBrowserDialogCommand = new SelectMachineKeyCommand(this);

            EncryptedFileFolderSelectionCommand = new SelectTargetPathCommand(this);
            
            AboutCryptoToolWindowCommand = new AboutWindowCommand(this);

            ViewHelpCommand = new HelpWindowCommand(this);

            DragEnterCommand = new ZipFileListDragEnterCommand(this);

            MachineKeyDragEnterCommand = new MachineKeyListDragEnterCommand(this);

            MachineKeyDropCommand = new MachineKeyListDropCommand(this);

            OutputPathDropCommand = new TargetPathDropCommand(this);

            OutputPathDragEnterCommand = new TargetPathDragEnterCommand(this);

            DateSetterLostFocus = new RelayCommand((param) => this.OnExpiryDateSetterLostFocus(param));

            EncryptionFromLinePreviewCommand = new RelayCommand((param) => this.OnEncryptionFromLinePreview(param));
            
            RemoveCommand = new RelayCommand((param) => this.OnRemoveExecute(param));

            LostFocusOnEncryptionLineCommand = new RelayCommand((param) => this.OnEncryptionLineLostFocus(param));

            SelectedItemsCommand = new RelayCommand((param) => this.OnSelectedItemsExecuted(param));

            EnglishLanguageCommand = new RelayCommand((param) => this.OnEnglishLanguageSelected(param));

            OutputPathLostFocusCommand = new RelayCommand((param) => this.OnOutputPathLostFocusExecuted(param));

            ExpiryDaysPreviewInputCommand = new RelayCommand((param) => this.OnExpiryDaysInputChanged(param));

            KeyStorePathLostFocus = new RelayCommand((param) => this.OnKeyStorePathLostFocus(param));

            PatternNameTextBoxLostFocus = new RelayCommand((param) => this.OnPatternTextBoxLostFocused(param));

            ClearCommand = new RelayCommand((param) => this.OnClearExecute(param));

            // Closing the main window runs WindowCloseCommand, which offers to save first.
            ExitCommand = new RelayCommand((param) => Application.Current.MainWindow.Close());

            // The TranslationManager singleton keeps a reference to this view model through this
            // handler.
            translationManager.LanguageChanged += this.OnTranslationManagerLanguageChanged;

            PopulateErrorDictionary();
        }

        // It is the translation manager for the current session of application.
        public TranslationManager Translation
        {
            get { return translationManager; }
        }

        //This is a path where crypto task needs to be stored.
        private string filePath;
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        
        //This Code is used to update UI thread when every million files are read.
        public Dispatcher CurrentDispatcher { get { return currentDispatcher; } }
        public void SetDispatcher(Dispatcher currentDispatcher)
        {
            this.currentDispatcher = currentDispatcher;
        }

        // This is to mark the checkbox for check if the user has selected Activation date picker or days after activation date in crypto task.
        public bool IsExpirationByDatePicker
        {
            get
            {
                return this.CryptoTask.IsExpirationByDatePicker;
            }
            set
            {
                // Switching to days mode resets the lost-focus flag for the expiry date selector.
                if (!value)
                {
                    IsExpiryDateByAfterLostFocus = value;
                }
                this.CryptoTask.IsExpirationByDatePicker = value;
                OnPropertyChanged("IsExpirationByDatePicker");
                // IsExpirationByDays is derived from this value, so both are raised.
                OnPropertyChanged("IsExpirationByDays");                
            }
        }

        // This is used to mark checkbox to set encryption key to expire after Expiry days in crypto task.
        public bool IsExpirationByDays
        {
            get
            {
                return !this.IsExpirationByDatePicker;
            }
        }

        //Flag for identifying if any settings of Crypto Task is edited when the Crypto task file is saved. 
        private bool taskSettingsEdited = false;
        public bool IsEdit
        {
            get
            {
                return taskSettingsEdited;
            }
            set
            {
                // Notifications are raised only on a real change. ModifiedFileName depends on this
                // flag.
                if (value != taskSettingsEdited)
                {
                    taskSettingsEdited = value;
                    OnPropertyChanged("IsEdit");
                    OnPropertyChanged("ModifiedFileName");
                }
            }
        }
        public string ModifiedFileName
        {
            get
            {
                // For example, an edited unnamed task shows "<noname*>", an edited "task1" shows
                // "task1*", and an unedited unnamed task shows "<noname>".
                if (taskSettingsEdited)
                {
                    if (FileName == DefaultCryptoTaskFileName)
                    {
                        return "<" + FileName + "*>";
                    }
                    else
                        return FileName + "*";
                }
                else
                {
                    if (FileName == DefaultCryptoTaskFileName)
                    {
                        return "<" + FileName + ">";
                    }
                    else
                        return cryptoTaskFileName;
                }
            }
        }

        public DateTime ActivationDate
        {
            get
            {
                return cryptoTask.ActivationDate;
            }
            set
            {
                // The expiry date is derived from ExpiryDays plus ActivationDate, so it is
                // captured here before the activation date changes; reading it afterwards would
                // already give the shifted value.
                DateTime date;
                // With no expiry set (ExpiryDays empty or not a number), only the activation date
                // changes and nothing else needs to be kept in step.
                if (ExpiryDate.HasValue)
                {
                    date = ExpiryDate.Value;
                    this.CryptoTask.ActivationDate = value;
                    IsEdit = true;
                    if (IsExpirationByDays)
                    {
                        // In days mode the day count is kept and the expiry moves with the
                        // activation date. For example, with activation on day 1 and "10" days,
                        // moving activation to day 5 puts the expiry on day 15. int.Parse cannot
                        // fail here because ExpiryDate only has a value when expiryDays parses as
                        // an int.
                        ExpiryDate = value.AddDays(int.Parse(expiryDays));
                    }
                    else
                    {
                        // In date-picker mode the chosen expiry date is kept fixed and the day
                        // count is recomputed. If the new activation falls after that expiry, the
                        // expiry moves to the activation date, which gives "0" days.
                        if (value > date)
                        {
                            ExpiryDate = value;
                        }
                        else
                        {
                            // For example, with the expiry captured as day 11 and activation moved
                            // to day 5, ExpiryDays becomes "6", so ExpiryDate still resolves to
                            // day 11.
                            ExpiryDays = (date - value).Days.ToString();
                        }
                    }
                }
                else
                {

                    this.CryptoTask.ActivationDate = value;
                    IsEdit = true;
                }
                OnPropertyChanged("SelectedExpiryDate");
                OnPropertyChanged("SelectedActivationDate");
                OnPropertyChanged("ActivationDate");
            }
        }
        
        public string SelectedActivationDate
        {
            get
            {
                return ActivationDate.ToString();
            }
            set
            {
                DateTime date;
                // Text that does not parse as a date is ignored.
                if (DateTime.TryParse(value, out date))
                {
                    ActivationDate = date;
                }
            }
        }
        public string SelectedExpiryDate
        {
            get
            {
                return (ExpiryDate.HasValue) ? ExpiryDate.Value.ToString() : null;
            }
            set
            {
                // An empty string clears the expiry. Any other text goes through TryParse, and a
                // failed parse leaves DateTime.MinValue, which is earlier than any activation
                // date, so the ExpiryDate setter leaves the day count unchanged.
                if (value == string.Empty)
                {
                    ExpiryDate = null;
                }
                else
                {
                    DateTime date;
                    DateTime.TryParse(value, out date);
                    ExpiryDate = date;
                }

            }
        }

        //This is to define a file name field for crypt task to be saved.
        private string cryptoTaskFileName;
        public string FileName
        {
            get
            {
                return cryptoTaskFileName;
            }
            set
            {
                cryptoTaskFileName = value;
                OnPropertyChanged("FileName");
                OnPropertyChanged("ModifiedFileName");
            }
        }

        // This is to define ExpiryDate for task crypto and it is always computed from 
        //Expiry Days added to Activation Date.
        public DateTime? ExpiryDate
        {
            // Expiry is never stored as a date. It is always ActivationDate plus the parsed
            // ExpiryDays, and it is null when the days text is empty or does not parse as an int.
            get
            {
                if (string.IsNullOrEmpty(expiryDays))
                {
                    return null;
                }
                int expiryDay;
                if (!int.TryParse(expiryDays, out expiryDay))
                {
                    return null;
                }                
                else
                    return this.ActivationDate.AddDays(expiryDay);
            }
            // Setting an expiry only stores the day gap. A null value empties the days text
            // directly, so the ExpiryDays setter and its notifications are skipped here.
            set
            {
                if (value == null)
                {
                    expiryDays = string.Empty;
                }
                else
                {
                    // An expiry before the activation date is ignored and the day count stays as
                    // it was, but the task is still marked as edited. Only whole days are kept: a
                    // gap of 6.5 days stores "6".
                    if (value >= ActivationDate)
                    {
                        ExpiryDays = (value.Value - ActivationDate).Days.ToString();
                    }
                }
                this.IsEdit = true;
                OnPropertyChanged("ExpiryDays");
            }
        }

        // This is to display that the encryption task is processing.
        private bool isProgressBarVisible = false;
        public bool IsProgressBarVisible
        {
            get { return isProgressBarVisible; }
            set
            {
                isProgressBarVisible = value;
                OnPropertyChanged("IsProgressBarVisible");
            }
        }

        // This is to define Expiry day.
        private string expiryDays = string.Empty;
        public string ExpiryDays
        {
            get
            {
                return expiryDays;
            }
            set
            {
                // The raw text is stored without checks. A value that does not parse as an int
                // makes ExpiryDate null.
                expiryDays = value;
                this.IsEdit = true;
                OnPropertyChanged("ExpiryDays");
                OnPropertyChanged("SelectedExpiryDate");
            }
        }

        // This is to list down the machine groups in UI.
        private ObservableCollection<string> machineGroups = new ObservableCollection<string>();
        
        public ObservableCollection<string> MachineGroups { get { return machineGroups; } }

       
        // This is to list down the machine keys in UI. 
        private ObservableCollection<string> machineKeys = new ObservableCollection<string>();
        public ObservableCollection<string> MachineKeys
        {
            get { return machineKeys; }
        }

        //This is for the progress bar in UI to be updated.'
        private double progressBarValue;
        public double ProgressBarValue
        {
            get { return progressBarValue; }

            set
            {
                progressBarValue = value;

                OnPropertyChanged("ProgressBarValue");
            }
        }

        public string SelectedZipFile
        {
            get
            {
                return selectedZipFile;
            }
            set
            {
                selectedZipFile = value;
                OnPropertyChanged("IsZipFileListContextMenuEnabled");
                OnPropertyChanged("SelectedZipFile");
            }
        }

        //This is to identify that the user intends to differentiate path for destination file.        
        public bool HasTargetPath
        {
            get
            {
                return !this.CryptoTask.IsSaveToSource;
            }
            set
            {
                // Turning the separate output folder off clears the target path and its lost-focus
                // flag. The stored flag is the inverse, IsSaveToSource.
                if (!value)
                {
                    TargetPath = string.Empty;
                    IsOutputLostFocus = value;
                }
                this.CryptoTask.IsSaveToSource = !value;
                IsEdit = true;
                OnPropertyChanged("HasTargetPath");
            }
        }

        //This is to point to the directory where machine groups are to be created. 

        public string KeyStorePath
        {
            get
            {
                return this.CryptoTask.KeyStorePath;
            }
            set
            {
                // An existing folder whose subfolders cannot be listed is rejected with a message
                // and nothing is stored. A path that does not exist is still stored, so the border
                // flags can show it.
                if (ValidateFolderPath(value))
                {
                    DirectoryInfo keyStorePath = new DirectoryInfo(value);
                    try
                    {
                        keyStorePath.GetDirectories();
                    }
                    catch (UnauthorizedAccessException)
                    {
                        MessageBox.Show(Translation["KeyStorePathAccess"], Translation["InvalidAcess"], MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                }
                // The path is stored before the groups are listed because PopulateMachineGroups
                // reads KeyStorePath.
                this.CryptoTask.KeyStorePath = value;
                this.IsEdit = true;

                if (ValidateFolderPath(value))
                {
                    PopulateMachineGroups();
                }
                else
                {
                    // A path that is not a folder lists no groups, so those of the previous path
                    // and their keys are dropped.
                    machineGroups.Clear();
                    MachineKeys.Clear();
                    machineGroup = null;
                }
                // The first group is selected automatically, and that loads its keys.
                if (machineGroups.Count > 0)
                {
                    MachineGroup = machineGroups[0];
                }
                OnPropertyChanged("ComboBoxBorderBrushColor");
                OnPropertyChanged("BorderBrushColor");
                OnPropertyChanged("KeyStorePath");
            }
        }

        //This is to set Machine group selection by user.
        private string machineGroup;

        public string MachineGroup
        {
            get
            {
                return machineGroup;
            }
            set
            {
                // Null or empty values are dropped without any notification.
                if (!string.IsNullOrEmpty(value))
                {
                    // A group is accepted only when it exists as a folder under the key store. If
                    // it does not, the field stays unchanged but the change notification still
                    // fires, so the view shows the previous group again.
                    if (ValidateFolderPath(KeyStorePath + "\\" + value))
                    {
                        machineGroup = value;
                        this.IsEdit = true;
                        PopulateEncryptionKeys();
                    }
                    OnPropertyChanged("BorderBrushColor");
                    OnPropertyChanged("MachineGroup");
                }
            }
        }
        
        public string MachineGroupPath
        {
            get
            {
                // Trailing spaces on the key store path are removed before joining. For example,
                // "C:\Keys " and "G1" give "C:\Keys\G1".
                return KeyStorePath.TrimEnd(' ') + "\\" + MachineGroup;
            }
        }
        
        //This is to point to the directory for destination file and it is mandatory
        //only when Source and destination path are different.
        public string TargetPath
        {
            get
            {
                return this.CryptoTask.TargetPath;
            }
            set
            {
                // An empty path is stored as null.
                if (value == string.Empty)
                {
                    this.CryptoTask.TargetPath = null;
                }
                else
                {
                    this.CryptoTask.TargetPath = value;
                }
                this.IsEdit = true;
                OnPropertyChanged("TargetPath");
            }
        }

        //This is to identify whether Encryption is from line number defined or from Beginning of file.
        public bool IsEncryptionFromLine
        {
            get { return !this.CryptoTask.IsEncryptionFromBeginning; }
            set
            {
                // Turning off the start line clears the stored line number and its lost-focus
                // flag.
                if (!value)
                {
                    this.CryptoTask.EncryptionStartFrom = string.Empty;
                    IsEncryptionStartLineLostFocus = value;
                }
                this.CryptoTask.IsEncryptionFromBeginning = !value;
                this.IsEdit = true;
                OnPropertyChanged("IsEncryptionFromLine");
                OnPropertyChanged("EncryptionStartLine");
            }
        }

        public bool IsEncryptionFromBeginning
        {
            get
            {
                return cryptoTask.IsEncryptionFromBeginning;
            }
        }

        //This is our version of INotifyProperty Changed event because of code issues we used our own event notification.

        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        //This field is for PropertyChanged event. This is to support the view. WPF needs to receive notification
        //about change in the property.
        public event PropertyChangedEventHandler PropertyChanged;

        // This is to notify WPF that the property has been modified.
        private void NotifyPropertyChanged()
        {
            OnPropertyChanged("ActivationDate");
            OnPropertyChanged("SelectedActivationDate");
            OnPropertyChanged("IsExpirationByDatePicker");
            OnPropertyChanged("IsExpirationByDays");
            OnPropertyChanged("IsEncryptionFromLine");
            OnPropertyChanged("IsEncryptionFromBeginning");
            OnPropertyChanged("EncryptionStartLine");
            OnPropertyChanged("KeyStorePath");
            // The index is read from the loaded task before the group list is rebuilt. A negative
            // index, or one at or above the number of groups found on disk, selects no group.
            int machineGroupIndex = this.CryptoTask.MachineGroupIndex;
            // The groups, keys and group of the previous task are dropped first, so a key store
            // that is missing or not a folder lists none.
            machineGroups.Clear();
            MachineKeys.Clear();
            machineGroup = null;
            if (!string.IsNullOrEmpty(KeyStorePath))
            {
                if (ValidateFolderPath(KeyStorePath))
                {
                    PopulateMachineGroups();
                }
            }
            // Groups are only listed again when the key store path is a folder. Setting
            // MachineGroup then reloads that group's keys and marks the task as edited.
            if (MachineGroups.Count > 0)
            {
                if (machineGroupIndex >= 0 && machineGroupIndex < MachineGroups.Count)
                {
                    MachineGroup = MachineGroups[machineGroupIndex];
                }
            }
            // The key store path of the task just applied is remembered here.
            appliedKeyStorePath = KeyStorePath;
            if (MachineGroup != null)
            {
                PopulateEncryptionKeys();
            }            
            OnPropertyChanged("HasTargetPath");
            OnPropertyChanged("TargetPath");
            OnPropertyChanged("PatternNameSuffix");
            OnPropertyChanged("IsDebugging");
        }

        //This is to detect if the user is done with the encryption line input in UI.
        private void OnEncryptionLineLostFocus(object param)
        {
            IsEncryptionStartLineLostFocus = true;
        }
        
        //This is to remove the selected items from the input item list.
        private void OnRemoveExecute(object param)
        {
            // The loop walks from the end so that the lower indices stay valid if selectedItems
            // shrinks while items are removed from InputItems.
            for (int index = selectedItems.Count - 1; index >= 0; index--)
            {
                InputItems.Remove(selectedItems[index]);
            }
            this.IsEdit = true;
        }

        //This is to empty the input item list.
        private void OnClearExecute(object param)
        {
            InputItems.Clear();
            this.IsEdit = true;
        }

        //This is to populate machine groups selected by user.
        private void PopulateMachineGroups()
        {
            // Keys are cleared as well, because they belong to a group from the previous path.
            machineGroups.Clear();
            MachineKeys.Clear();
            var correctKeyStorePath = new DirectoryInfo(KeyStorePath);

            // DirectoryInfo.GetDirectories throws for a missing path, so callers first check that
            // the path exists.
            foreach (var group in correctKeyStorePath.GetDirectories())
            {
                try
                {
                    //This code is to verify the user has folder permissions for key store path.
                    group.GetFiles();
                }
                catch (UnauthorizedAccessException){continue;}
                // Only groups whose files can be listed are added; a group that throws
                // UnauthorizedAccessException is skipped.
                machineGroups.Add(group.Name);
            }    
            OnPropertyChanged("MachineKeys");
            OnPropertyChanged("ComboBoxBorderBrushColor");
        }

        //This is to populate machine keys defined by user.
        private void PopulateEncryptionKeys()
        {
            machineKeys.Clear();

            // The keys are the file names directly inside the selected group folder.
            var correctMachineKeyPath = new DirectoryInfo(MachineGroupPath);
            foreach (var key in correctMachineKeyPath.GetFiles())
                machineKeys.Add(key.Name);
            OnPropertyChanged("ComboBoxBorderBrushColor");
        }

        //field variable to Mark Border color to notify the user if the MachineGroup is empty or MachineKeys is empty is in relation to given KeyStorePath.
        private bool isExpiryDateByAfterLostFocus;
        public bool BorderBrushColor
        {
            get
            {
                // True when the key store has groups but the selected group has no key files.
                if ((MachineGroups.Count != 0) && (MachineKeys.Count == 0))
                {
                    return true;
                }
                else
                    return false;
            }
        }

        //field variable to Mark Border color to notify the user if the MachineGroup is empty in relation to given KeyStorePath.
        public bool ComboBoxBorderBrushColor
        {
            get
            {
                // True when a key store path is set but no usable group was found under it.
                if (!string.IsNullOrEmpty(KeyStorePath) && (MachineGroups.Count == 0))
                {
                    return true;
                }
                else
                    return false;
            }
        }

        //This is to validate if the directory where the machine key was spplied is a valid path.
        private bool ValidateFolderPath(string folderPath)
        {
            // Directory.Exists returns false for null, empty, file paths and paths that cannot be
            // accessed.
            return (Directory.Exists(folderPath));
        }

        //This is to signal UI threads to update the translated language for crypto tool.
        private void OnTranslationManagerLanguageChanged(object sender, TranslationEventArgs e)
        {
            // The date strings are raised again so they are formatted afresh after the language
            // changes.
            OnPropertyChanged("Translation");
            PopulateErrorDictionary();
            OnPropertyChanged("SelectedActivationDate");
            OnPropertyChanged("ActivationDate");
            OnPropertyChanged("SelectedExpiryDate");
            foreach (var language in Languages)
            {
                language.OnLanguageChanged();
            }
        }

        //This is an event to display the English language from many supported languages by Crypto Tool UI.
        private void OnEnglishLanguageSelected(object param)
        {
            var englishLanguage = (Language)param;
            TranslationManager.Instance.Language = englishLanguage;
            // Every other language is deselected, so only the chosen one stays checked.
            foreach (var language in TranslationManager.Instance.Languages)
            {
                if (englishLanguage == language)
                    continue;
                if (language.IsSelected)
                    language.IsSelected = false;
            }
        }

        // This is an relay command event called when the user has focussed out on KeyStore Path field.
        private void OnKeyStorePathLostFocus(object param)
        {
            IsKeyStorePathLostFocus = true;
        }

        private void OnPatternTextBoxLostFocused(object param)
        {
            IsPatternTextBoxFoccussed = true;
        }

        private void OnExpiryDaysInputChanged(object param)
        {
            TextCompositionEventArgs eventArgs = param as TextCompositionEventArgs;
            // The check treats the typed text as appended to the current days text and accepts
            // digits only. For example, "1" typed after "2" is checked as "12".
            if(!(Regex.IsMatch(expiryDays + eventArgs.Text, @"^[0-9]*$")))
            {
                eventArgs.Handled = true;
                return;
            }
            else 
            {
                // The day count is capped at the days left between ActivationDate and
                // DateTime.MaxValue, so ActivationDate.AddDays in ExpiryDate cannot run past the
                // largest date.
                TimeSpan timeLeft = DateTime.MaxValue.Subtract(ActivationDate);
                if (timeLeft.Days < Convert.ToDouble(expiryDays + eventArgs.Text))
                {
                    eventArgs.Handled = true;
                    return;
                }
            }
        }
        
        //This is an event called on the LostFocus of Expiry Date selector in UI. With this event handler
        // we know on which screen activity user is more focuesed on. 
        private void OnExpiryDateSetterLostFocus(object param)
        {
            IsExpiryDateByAfterLostFocus = true;
        }

        //This is to select the Input items after the Crypto task has been loaded or as per the user selection of input items in UI.
        private IList<InputItem> selectedItems = new List<InputItem>();

        //This is to select the input items for batch encryption.
        private void OnSelectedItemsExecuted(object param)
        {
            var selectionChangedEventArgs = param as SelectionChangedEventArgs;
            
            // The selection is tracked incrementally from the added and removed items of each
            // change.
            foreach (InputItem item in selectionChangedEventArgs.AddedItems)
            {
                selectedItems.Add(item);
            }

            foreach (InputItem item in selectionChangedEventArgs.RemovedItems)
            {
                selectedItems.Remove(item);
            }
        }
        
        // This is to mark that the user has focused out of the output path.
        private void OnOutputPathLostFocusExecuted(object param)
        {
            IsOutputLostFocus = true;                      
        }

        // This is to allow only Integers in the Encryption from Line text field.
        private void OnEncryptionFromLinePreview(object param)
        {
            TextCompositionEventArgs eventArgs = param as TextCompositionEventArgs;
            Regex integerRegex = new Regex(@"^[0-9]*$");

            // Only the typed fragment is checked, not the text that results from it.
            if (!(integerRegex.IsMatch(eventArgs.Text)))
            {
                eventArgs.Handled = true;
                return;
            }
        }

        //This is to populate all the error given by CLI and give appropriate error message in the UI for the user to understand.
        private void PopulateErrorDictionary()
        {
            // The dictionary is cleared first because Add throws on a duplicate code. It is
            // rebuilt on each language change, so tool codes 0 to 9 always map to text in the
            // current language.
            errorMessageCollection.Clear();
            errorMessageCollection.Add(0, Translation["Success"]);
            errorMessageCollection.Add(1, Translation["CantInitMFC"]);
            errorMessageCollection.Add(2, Translation["CantFindTempDir"]);
            errorMessageCollection.Add(3, Translation["ErrorDate"]);
            errorMessageCollection.Add(4, Translation["CantOpenKeyDir"]);
            errorMessageCollection.Add(5, Translation["NoKeyInKeyDir"]);
            errorMessageCollection.Add(6, Translation["CantOpenSrcPattern"]);
            errorMessageCollection.Add(7, Translation["CantCreateDestPattern"]);
            errorMessageCollection.Add(8, Translation["MoreSintralFileInPattern"]);
            errorMessageCollection.Add(9, Translation["MoreJacFileInPattern"]); 
        }

        //This dictionary is to store errors obtained from CLI.
        private IDictionary<int, string> errorMessageCollection = new Dictionary<int, string>();

        public IDictionary<int, string> ErrorMessageCollection
        {
            get
            {
                return errorMessageCollection;
            }
        }

        //This is the container to store results which are received from CLI crypto tool. 
        //Eg: Zip file path, success/fail result, Number of files read etc.
        private ObservableCollection<CryptoToolResult> encryptionResult = new ObservableCollection<CryptoToolResult>();
        public ObservableCollection<CryptoToolResult> EncryptionResult
        {
            get
            {
                return encryptionResult;
            }
        }

        //This is the collection of languages which the UI supports now..
        public IEnumerable<Language> Languages
        {
            get
            {
                return this.Translation.Languages;
            }
        }

       
        //This is the prefix shown before the crypto task file name.
        private readonly string defaultTaskSuffix = "Crypto Task:";

        //field variable to mark the crypto task as invalid when invalid settings are made.
        private bool isCryptoTaskValid = true;
        public bool IsCryptoTaskValid
        {
            get { return isCryptoTaskValid; }
            // No change notification is raised for this flag.
            set { isCryptoTaskValid = value; }
        }

        //This is to enable debug output. Mostly this is for Crypto tool dev team to identify bugs.
        public bool IsDebugging
        {
            get{ return this.CryptoTask.IsDebugOutput;}
            set
            {
                this.CryptoTask.IsDebugOutput = value;
                this.IsEdit = true;
                OnPropertyChanged("IsDebugging");
            }
        }
        
        //This is to specify the Encryption should be from which line.
        public string EncryptionStartLine
        {
            get
            {
                // When encrypting from the beginning the line is always shown as empty.
                if (IsEncryptionFromLine)
                {
                    return this.CryptoTask.EncryptionStartFrom;
                }
                return string.Empty;
            }
            set
            {
                // Input is stored only in from-line mode, but the notification always fires so the
                // view returns to the value actually held.
                if (IsEncryptionFromLine)
                {
                    this.CryptoTask.EncryptionStartFrom = value;
                    this.IsEdit = true;
                }
                OnPropertyChanged("EncryptionStartLine");
            }
        }       
       
       
        //This is to specify that the Patter suffix has been lost focoussed by user.
        private bool isPatternTextBoxFoccussed;
        public string PatternNameSuffix
        {
            get
            {
                return this.CryptoTask.PatternSuffix;
            }
            set
            {
                this.CryptoTask.PatternSuffix = value;
                IsEdit = true;
                OnPropertyChanged("PatternNameSuffix");
            }
        }
    }
}

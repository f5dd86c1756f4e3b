using System.ComponentModel;
using System.Globalization;

namespace CryptoToolUI
{
    /// <summary>
    /// A language the user can choose in the Language menu.
    /// </summary>
    public class Language : INotifyPropertyChanged
    {
        // The resource key of the language's own name.
        private readonly string nameKey;

        private bool isSelected;

        public Language(CultureInfo culture, string nameKey)
        {
            this.Culture = culture;
            this.nameKey = nameKey;
        }

        public CultureInfo Culture { get; private set; }

        // The language's name in the current language.
        public string Name
        {
            get { return TranslationManager.Instance[nameKey]; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // The name is translated again after the language changes.
        public void OnLanguageChanged()
        {
            OnPropertyChanged("Name");
        }

        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}

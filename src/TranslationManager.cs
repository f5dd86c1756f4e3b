using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using CryptoToolUI.Properties;

namespace CryptoToolUI
{
    /// <summary>
    /// Gives the user text of the current language from the program's resources.
    /// </summary>
    public class TranslationManager
    {
        private static readonly TranslationManager instance = new TranslationManager();

        private readonly List<Language> languages = new List<Language>();

        private Language language;

        private TranslationManager()
        {
            languages.Add(new Language(new CultureInfo("en-US"), "English"));
            // English is the language at start; the thread's cultures stay the user's until a
            // language is chosen.
            language = languages[0];
            language.IsSelected = true;
        }

        public static TranslationManager Instance
        {
            get { return instance; }
        }

        public event EventHandler<TranslationEventArgs> LanguageChanged;

        public IEnumerable<Language> Languages
        {
            get { return languages; }
        }

        public Language Language
        {
            get { return language; }
            set
            {
                // The thread's cultures follow the language, so the texts and the dates shown
                // are both of the chosen language.
                language = value;
                language.IsSelected = true;
                Thread.CurrentThread.CurrentCulture = language.Culture;
                Thread.CurrentThread.CurrentUICulture = language.Culture;
                if (LanguageChanged != null)
                {
                    LanguageChanged(this, new TranslationEventArgs(language));
                }
            }
        }

        // A key with no text in the resources is shown as the key itself.
        public string this[string key]
        {
            get
            {
                return Resources.ResourceManager.GetString(key, language.Culture) ?? key;
            }
        }
    }
}

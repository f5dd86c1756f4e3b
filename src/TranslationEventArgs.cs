using System;

namespace CryptoToolUI
{
    /// <summary>
    /// Tells the listeners of TranslationManager.LanguageChanged which language was chosen.
    /// </summary>
    public class TranslationEventArgs : EventArgs
    {
        public TranslationEventArgs(Language language)
        {
            this.Language = language;
        }

        public Language Language { get; private set; }
    }
}

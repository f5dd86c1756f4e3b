/*
 * Checks that choosing the one available language selects it in the shared TranslationManager and
 * raises Translation, so the view's bound texts refresh.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace CryptoToolUI.Tests
{
    public class TranslationTests
    {
        [Fact]
        public void ChoosingEnglishMakesItTheLanguageAndRaisesTranslation()
        {
            ViewModel viewModel = new ViewModel();
            List<string> changed = new List<string>();
            viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            // Single fails the test unless exactly one language is offered.
            Language english = viewModel.Languages.Single();

            viewModel.EnglishLanguageCommand.Execute(english);

            Assert.Same(english, TranslationManager.Instance.Language);
            Assert.True(english.IsSelected);
            Assert.Equal("Enter an existing key store folder.", viewModel.Translation["NoPath"]);
            Assert.Contains("Translation", changed);
        }
    }
}

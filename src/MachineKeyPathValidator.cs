/*
 * Validates the key store folder typed into a text box, but only after validation has been
 * switched on. An attached property does the switching: its change callback copies the view
 * model's lost-focus flag into a static flag and raises a change for KeyStorePath, so the binding
 * validates again. Validate then reads the path from the view model and returns NoPath for an
 * empty path, a lone slash or a folder that does not exist.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Data;
using System.IO;
using System.Windows;

namespace CryptoToolUI
{
    public class MachineKeyPathValidator : ValidationRule
    {
        // Using a DependencyProperty as the backing store for IsValidationEnabled.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsValidationEnabledProperty =
            DependencyProperty.RegisterAttached("IsValidationEnabled", typeof(bool), typeof(MachineKeyPathValidator),
            new UIPropertyMetadata(PropertyChangedCallback));

        /// <summary>
        /// Static, so the flag set from one text box applies to every instance of the rule; it
        /// stays false until the first callback runs.
        /// </summary>
        private static bool isValidateEnabled = false;

        public static bool GetIsValidationEnabled(DependencyObject obj)
        {
            return (bool)(obj.GetValue(IsValidationEnabledProperty));
        }

        public static void SetIsValidationEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsValidationEnabledProperty, value);
        }

        public static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox tb = d as TextBox;
            ViewModel viewModel = tb.DataContext as ViewModel;
            isValidateEnabled = viewModel.IsKeyStorePathLostFocus;
            viewModel.OnPropertyChanged("KeyStorePath");
        }

        private object errorMessage;

        public object ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public MachineKeyPathValidator() { }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult isValid = ValidationResult.ValidResult;

            if (!isValidateEnabled)
            {
                return isValid;
            }

            // The rule expects a BindingExpression here, so the current KeyStorePath is read from
            // the bound item rather than from the value itself.
            BindingExpression b = value as BindingExpression;
            string path = (b.DataItem as ViewModel).KeyStorePath;
            
            if (string.IsNullOrEmpty(path))
            {
                isValid = new ValidationResult(false, TranslationManager.Instance["NoPath"]);
                return isValid;
            }
            // A lone slash or backslash is refused before the existence check, which would
            // otherwise find the current drive's root.
            if (string.Equals(path, @"\") || string.Equals(path, @"/"))
            {
                isValid = new ValidationResult(false, TranslationManager.Instance["NoPath"]);
                return isValid;
            }
            // Example: an existing folder such as C:\Keys returns the valid result, while a path
            // with no such folder falls through to NoPath.
            if (Directory.Exists(path))
                return isValid;
            isValid = new ValidationResult(false, TranslationManager.Instance["NoPath"]);

            return isValid;            
        }
    }
}

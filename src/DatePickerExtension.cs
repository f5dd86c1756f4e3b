using System;
using System.Windows;
using System.Windows.Controls;

namespace CryptoToolUI
{
    /// <summary>
    /// A date picker whose date is also a text, as the view model gives and takes dates: written
    /// and read in the current culture, and empty when no date is picked.
    /// </summary>
    public class DatePickerExtension : DatePicker
    {
        public static readonly DependencyProperty SelectedDateTextProperty =
            DependencyProperty.Register("SelectedDateText", typeof(string), typeof(DatePickerExtension),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedDateTextChanged));

        public string SelectedDateText
        {
            get { return (string)GetValue(SelectedDateTextProperty); }
            set { SetValue(SelectedDateTextProperty, value); }
        }

        private static void OnSelectedDateTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateTime date;
            DatePickerExtension datePicker = (DatePickerExtension)d;
            datePicker.SetCurrentValue(SelectedDateProperty, DateTime.TryParse((string)e.NewValue, out date) ? date : (DateTime?)null);
        }

        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);
            SetCurrentValue(SelectedDateTextProperty, SelectedDate.HasValue ? SelectedDate.Value.ToString() : string.Empty);
        }
    }
}

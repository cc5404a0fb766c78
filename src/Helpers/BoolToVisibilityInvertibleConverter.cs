/*
 * A one-way WPF value converter that turns a bool into Visible or Collapsed, with the result
 * flipped when the converter parameter says so.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BrilaRa.Helpers
{
    public class BoolToVisibilityInvertibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var b = false;
            // Any value that is not a bool, including null, counts as false.
            if (value is bool)            
                b = (bool) value;

            // The parameter must be the string "true" or "false", because bool.Parse throws on
            // anything else; with "true", a true value gives Collapsed.
            if (parameter != null && bool.Parse((string) parameter))            
                b = !b;

            return b ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
    }
}

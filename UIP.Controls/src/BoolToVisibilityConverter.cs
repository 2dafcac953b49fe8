/*
 * Converts between a nullable bool and Visibility for WPF bindings. True maps to Visible, and
 * false or null maps to FalseEquivalent. A bool parameter of true inverts both directions.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace UIP.Controls
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolToVisibilityConverter : IValueConverter
    {
        public BoolToVisibilityConverter()
        {
            FalseEquivalent = Visibility.Hidden;
        }

        public Visibility FalseEquivalent { get; set; }

        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            bool? valueAsBool = (bool?)value;

            // Only a boxed bool true inverts the value, so a string such as "True" leaves it as
            // is. Example: value true with parameter true becomes false and returns Hidden by
            // default. A null value stays null when negated and also returns FalseEquivalent.
            if (parameter is bool && (bool)parameter)
            {
                valueAsBool = !valueAsBool;
            }

            return valueAsBool == true ? Visibility.Visible : this.FalseEquivalent;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            Visibility visibility = (Visibility)value;

            // Hidden and Collapsed are treated alike, so either one converts back to false, or to
            // true when the parameter inverts.
            if (visibility == Visibility.Hidden)
            {
                visibility = Visibility.Collapsed;
            }

            if (parameter is bool && (bool)parameter)
            {
                visibility = visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
            }

            return visibility == Visibility.Visible;
        }
    }
}

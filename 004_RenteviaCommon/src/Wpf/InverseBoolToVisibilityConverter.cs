/*
 * WPF value converter that collapses an element when the bound value is true and shows it
 * otherwise. It works in one direction only.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Rentevia.Common.Wpf
{
    public class InverseBoolToVisibilityConverter : IValueConverter
    {
        public InverseBoolToVisibilityConverter()
        { }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // If value is null, the unboxing cast throws NullReferenceException. A non-bool such
            // as the string "true" throws InvalidCastException. In both cases the element stays
            // Visible.
            try
            {
                bool boolValue = (bool)value;
                return boolValue ? Visibility.Collapsed : Visibility.Visible;
            }
            catch (InvalidCastException)
            {
                return Visibility.Visible;
            }
            catch (NullReferenceException)
            {
                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Two-way bindings that push a value back through this converter will throw here.
            throw new NotSupportedException();
        }
    }
}

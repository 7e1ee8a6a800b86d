/*
 * Negates a bound boolean, so true becomes false. Any value that is not a bool, null included,
 * throws InvalidOperationException, and converting back always returns null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Helpers.Converters
{
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool)) throw new InvalidOperationException("The target must be a boolean");

            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

/*
 * Turns a boxed int into true only when it is strictly above Cutoff. With Cutoff 3, a value of 3
 * gives false and 4 gives true.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Helpers.Converters
{
    public class CutoffConverter : IValueConverter
    {
        public int Cutoff { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value > Cutoff;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotImplementedException();
    }
}

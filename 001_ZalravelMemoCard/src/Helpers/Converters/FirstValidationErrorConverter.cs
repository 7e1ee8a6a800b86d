/*
 * Picks the first message from a string collection for display. A value that is not an
 * ICollection<string>, such as an IEnumerable<string> that is not a collection, gives null, as
 * does an empty collection. Converting back always gives null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Helpers.Converters
{
    /// <summary>
    /// Converts an enumerable of string into a single string
    /// </summary>
    public class FirstValidationErrorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ICollection<string> messageCollection) || messageCollection.Count <= 0)
                return null;

            return messageCollection.ElementAt(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

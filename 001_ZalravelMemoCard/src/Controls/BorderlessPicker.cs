/*
 * A Picker with an extra bindable string, Image, which defaults to empty; this class only stores
 * the value.
 */
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls
{
    public class BorderlessPicker : Picker
    {
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image), typeof(string), typeof(BorderlessPicker), string.Empty);

        public string Image
        {
            get => (string)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }
    }
}

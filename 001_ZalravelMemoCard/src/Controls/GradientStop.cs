/*
 * A bindable object holding a float Offset and a Color, both two-way and both starting at their
 * types' default values. No validators or change callbacks are attached, so any float, negatives
 * included, is accepted.
 */
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls
{
    public class GradientStop : BindableObject
    {
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create(
            propertyName: nameof(Offset),
            returnType: typeof(float),
            declaringType: typeof(GradientStop),
            defaultValue: default(float),
            defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty ColorProperty = BindableProperty.Create(
            propertyName: nameof(Color),
            returnType: typeof(Color),
            declaringType: typeof(GradientStop),
            defaultValue: default(Color),
            defaultBindingMode: BindingMode.TwoWay);

        public float Offset
        {
            get => (float)GetValue(OffsetProperty);
            set => SetValue(OffsetProperty, value);
        }

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }
    }

}

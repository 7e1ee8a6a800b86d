/*
 * Colors an Entry's text and placeholder with an error color while the bindable IsValid is false,
 * and restores the default colors when it turns true again.
 */
using Xamarin.Forms;

namespace Zalravel.MemoCard.Helpers.Behaviors
{
    public class EntryLineValidationBehaviour : BehaviorBase<Entry>
    {
        /// <summary>
        /// The default is true and the callback runs only when the value changes, so nothing is
        /// recolored until IsValid first becomes false.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create("IsValid", typeof(bool),
            typeof(EntryLineValidationBehaviour), true, propertyChanged: (bindable, oldValue, newValue) =>
            {
                OnIsValidChanged(bindable, newValue);
            });

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        private static void OnIsValidChanged(BindableObject bindable, object newValue)
        {
            if (!(bindable is EntryLineValidationBehaviour behaviour) || !(newValue is bool isValid))
                return;

            behaviour.AssociatedObject.TextColor = isValid ? Color.Default : Color.FromHex("#d62c1a");
            behaviour.AssociatedObject.PlaceholderColor = isValid ? Color.Default : Color.FromHex("#d62c1a");
        }
    }
}

/*
 * Builds a horizontal row of a check box and a wrapping label. The box reads IsChecked one way
 * from the inherited binding context, while the label text and the colour of both children come
 * from this control's own MenuTitle and TitleColor.
 */
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls.CheckBox.CustomControls
{
    /// <summary>
    /// One answer of a multiple-choice card: a check box and its title. The list's item tap toggles
    /// the answer, so the box only shows the IsChecked of its BindableCheckBoxViewModel context.
    /// </summary>
    public class BindableCheckBox : StackLayout
    {
        #region Bindable Properties

        public static readonly BindableProperty MenuTitleProperty =
            BindableProperty.Create(nameof(MenuTitle), typeof(string), typeof(BindableCheckBox), string.Empty);

        /// <summary>
        /// Color.Default leaves the platform colour on both the box and the label until a colour is
        /// set.
        /// </summary>
        public static readonly BindableProperty TitleColorProperty =
            BindableProperty.Create(nameof(TitleColor), typeof(Color), typeof(BindableCheckBox), Color.Default);

        public string MenuTitle
        {
            get => (string)GetValue(MenuTitleProperty);
            set => SetValue(MenuTitleProperty, value);
        }

        public Color TitleColor
        {
            get => (Color)GetValue(TitleColorProperty);
            set => SetValue(TitleColorProperty, value);
        }

        #endregion

        public BindableCheckBox()
        {
            Orientation = StackOrientation.Horizontal;

            // InputTransparent passes taps through to the row, so the box never changes its own
            // state.
            var checkBox = new Xamarin.Forms.CheckBox { InputTransparent = true, VerticalOptions = LayoutOptions.Center };
            // OneWay means the box never writes back to the view model's IsChecked.
            checkBox.SetBinding(Xamarin.Forms.CheckBox.IsCheckedProperty, nameof(ViewModel.BindableCheckBoxViewModel.IsChecked), BindingMode.OneWay);
            // The source is this control, not the binding context, so values set on the control
            // still reach its children while the context is the view model.
            checkBox.SetBinding(Xamarin.Forms.CheckBox.ColorProperty, new Binding(nameof(TitleColor), source: this));

            var title = new Label { VerticalOptions = LayoutOptions.Center, LineBreakMode = LineBreakMode.WordWrap };
            title.SetBinding(Label.TextProperty, new Binding(nameof(MenuTitle), source: this));
            title.SetBinding(Label.TextColorProperty, new Binding(nameof(TitleColor), source: this));

            Children.Add(checkBox);
            Children.Add(title);
        }
    }
}

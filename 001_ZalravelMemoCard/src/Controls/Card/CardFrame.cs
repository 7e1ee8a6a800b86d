/*
 * Extends Frame with four bindable properties: a front and a back Grid, plus a flag to hide each
 * one. The class only stores these values and adds no layout or flip logic of its own.
 */
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls.Card
{
    public class CardFrame : Frame
    {
        /// <summary>
        /// Typed as Grid, so only a Grid can be assigned, and the value stays null until set.
        /// </summary>
        public static readonly BindableProperty BackViewProperty =
            BindableProperty.Create(
                nameof(BackView),
                typeof(Grid),
                typeof(CardFrame),
                default
            );

        /// <summary>
        /// Defaults to false, so both faces count as shown until a setter or binding changes them.
        /// </summary>
        public static readonly BindableProperty HideBackViewProperty =
            BindableProperty.Create(
                nameof(HideBackView),
                typeof(bool),
                typeof(CardFrame),
                false
            );

        public static readonly BindableProperty FrontViewProperty =
           BindableProperty.Create(
               nameof(FrontView),
               typeof(Grid),
               typeof(CardFrame),
               default
           );

        public static readonly BindableProperty HideFrontViewProperty =
            BindableProperty.Create(
                nameof(HideFrontView),
                typeof(bool),
                typeof(CardFrame),
                false
            );

        /// <summary>
        /// Bindings and XAML set the BindableProperty directly and skip these setters, so extra
        /// logic here would not always run.
        /// </summary>
        public Grid FrontView
        {
            get { return (Grid)GetValue(FrontViewProperty); }
            set { SetValue(FrontViewProperty, value); }
        }

        public Grid BackView
        {
            get { return (Grid)GetValue(BackViewProperty); }
            set { SetValue(BackViewProperty, value); }
        }

        public bool HideBackView
        {
            get { return (bool)GetValue(HideBackViewProperty); }
            set { SetValue(HideBackViewProperty, value); }
        }

        public bool HideFrontView
        {
            get { return (bool)GetValue(HideFrontViewProperty); }
            set { SetValue(HideFrontViewProperty, value); }
        }
    }
}

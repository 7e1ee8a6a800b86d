/*
 * Shows one of two sides by toggling IsVisible. Both sides sit in one Grid, and IsFlipped picks
 * the visible one. Setting FrontView or BackView swaps that child in the grid and then sets
 * visibility again.
 */
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls
{
    /// <summary>
    /// Two-sided card of the learn pages: shows FrontView, or BackView while IsFlipped is true.
    /// Both sides stay in the layout, so their bindings stay live while hidden.
    /// </summary>
    public class FlipView : ContentView
    {
        /// <summary>
        /// A Grid with no rows or columns puts every child in the same cell, so the two sides
        /// overlap.
        /// </summary>
        private readonly Grid _sides = new Grid();

        #region Bindable Properties

        public static readonly BindableProperty IsFlippedProperty =
            BindableProperty.Create(nameof(IsFlipped), typeof(bool), typeof(FlipView), false,
                propertyChanged: (bindable, oldValue, newValue) => ((FlipView)bindable).ShowSide());

        public static readonly BindableProperty FrontViewProperty =
            BindableProperty.Create(nameof(FrontView), typeof(View), typeof(FlipView),
                propertyChanged: (bindable, oldValue, newValue) => ((FlipView)bindable).ReplaceSide((View)oldValue, (View)newValue));

        public static readonly BindableProperty BackViewProperty =
            BindableProperty.Create(nameof(BackView), typeof(View), typeof(FlipView),
                propertyChanged: (bindable, oldValue, newValue) => ((FlipView)bindable).ReplaceSide((View)oldValue, (View)newValue));

        public bool IsFlipped
        {
            get => (bool)GetValue(IsFlippedProperty);
            set => SetValue(IsFlippedProperty, value);
        }

        public View FrontView
        {
            get => (View)GetValue(FrontViewProperty);
            set => SetValue(FrontViewProperty, value);
        }

        public View BackView
        {
            get => (View)GetValue(BackViewProperty);
            set => SetValue(BackViewProperty, value);
        }

        #endregion

        public FlipView()
        {
            Content = _sides;
        }

        /// <summary>
        /// Either argument may be null, for the first assignment or when a side is cleared; each
        /// one is handled on its own.
        /// </summary>
        private void ReplaceSide(View oldSide, View newSide)
        {
            if (oldSide != null)
                _sides.Children.Remove(oldSide);
            if (newSide != null)
                _sides.Children.Add(newSide);

            // A side added while the card is flipped would otherwise keep its own visibility. For
            // example, with IsFlipped true a new front view gets IsVisible false here.
            ShowSide();
        }

        /// <summary>
        /// Each side is checked for null, so this works before both sides are assigned. With
        /// IsFlipped false the front is shown and the back is hidden.
        /// </summary>
        private void ShowSide()
        {
            if (FrontView != null)
                FrontView.IsVisible = !IsFlipped;
            if (BackView != null)
                BackView.IsVisible = IsFlipped;
        }
    }
}

/*
 * A ListView that takes its items through a Cards bindable property instead of ItemsSource. Each
 * time Cards changes, a callback resets the row and selection settings, installs a FlipViewCell
 * template and forwards the collection to ItemsSource.
 */
using System.Collections;
using System.Collections.ObjectModel;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls.Card
{
    public class CardHolderListView : ListView
    {
        /// <summary>
        /// The caching strategy can only be set at construction, so it is passed straight to the
        /// base.
        /// </summary>
        public CardHolderListView(ListViewCachingStrategy strategy) : base(strategy) {}

        public static readonly BindableProperty CardsProperty =
           BindableProperty.Create(
               nameof(Cards),
               typeof(ICollection),
               typeof(CardHolderListView),
               default,
               propertyChanged:ItemsChanged
           );

        public ICollection Cards
        {
            get { return (ICollection)GetValue(CardsProperty); }
            set { SetValue(CardsProperty, value); }
        }

        /// <summary>
        /// Each time Cards is set, this reapplies the row layout and styling and the
        /// template, then passes the collection on to ItemsSource.
        /// </summary>
        static void ItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as CardHolderListView;
            if (control == null) return;

            // These settings are reapplied on every Cards change, overwriting values set elsewhere
            // on the control.
            control.HasUnevenRows = true;
            control.IsPullToRefreshEnabled = false;
            control.BackgroundColor = Color.Transparent;
            control.SelectionMode = ListViewSelectionMode.None;
            control.SeparatorVisibility = SeparatorVisibility.None;

            var itemTemplate = new DataTemplate(typeof(FlipViewCell));
            control.ItemTemplate = itemTemplate;
            // The as-cast yields null for anything but an ObservableCollection of ViewCardModel,
            // such as a List, which empties the list.
            control.ItemsSource = newValue as ObservableCollection<ViewCardModel>;
        }
    }
}

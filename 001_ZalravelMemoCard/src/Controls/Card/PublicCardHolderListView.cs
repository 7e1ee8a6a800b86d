/*
 * Turns a list view into a card list fed by the Cards bindable property. Each change of Cards
 * reapplies fixed list settings, installs a PublicFlipViewCell template and hands the new
 * collection to ItemsSource. The caching strategy is only passed through to the base ListView.
 */
using System.Collections;
using System.Collections.ObjectModel;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls.Card
{
    public class PublicCardHolderListView : ListView
    {
        /// <summary>
        /// Registered with CardHolderListView as declaring type; the change callback copies values
        /// into the base ItemsSource.
        /// </summary>
        public static readonly BindableProperty CardsProperty = BindableProperty.Create
        (
            "Cards",
            typeof(ICollection),
            typeof(CardHolderListView),
            default(ICollection),
            BindingMode.OneWay,
            null,
            new BindableProperty.BindingPropertyChangedDelegate(ItemsChanged),
            null,
            null,
            null
        );

        public ICollection Cards
        {
            get { return (ICollection)GetValue(CardsProperty); }
            set { SetValue(CardsProperty, value); }
        }

        public PublicCardHolderListView(ListViewCachingStrategy strategy) : base(strategy)
        {
        }

        /// <summary>
        /// Runs on every change of Cards. The new value reaches ItemsSource only when it is an
        /// ObservableCollection&lt;ViewCardModel&gt;; any other collection, or null, sets
        /// ItemsSource to null.
        /// </summary>
        private static void ItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as PublicCardHolderListView;
            if (control == null)
            {
                return;
            }
            control.HasUnevenRows = true;
            control.IsPullToRefreshEnabled = false;
            control.BackgroundColor = Color.Transparent;
            control.SelectionMode = ListViewSelectionMode.None;
            control.SeparatorVisibility = SeparatorVisibility.None;

            // The template is recreated on every change, and HasUnevenRows set above lets rows
            // differ in height.
            var cellDataTemplate = new DataTemplate(typeof(PublicFlipViewCell));
            control.ItemTemplate = cellDataTemplate;

            control.ItemsSource = newValue as ObservableCollection<ViewCardModel>;
        }
    }
}

/*
 * Extends ListView so that bringing the last item into view runs LoadMoreCommand. The constructor
 * attaches the handler, which checks every ItemAppearing event.
 */
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls.ListViews
{ 
    public class InfiniteListView : ListView
    {
        public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(
            propertyName: "LoadMoreCommandProperty",
            returnType: typeof(ICommand),
            declaringType: typeof(InfiniteListView),
            defaultValue: default(ICommand),
            defaultBindingMode: BindingMode.TwoWay);

        public ICommand LoadMoreCommand
        {
            get => (ICommand)GetValue(LoadMoreCommandProperty);
            set => SetValue(LoadMoreCommandProperty, value);
        }

        public InfiniteListView()
        {
            ItemAppearing += InfiniteListView_ItemAppearing;
        }

        /// <summary>
        /// Works only when ItemsSource is an IList; any other source returns early, as does an item
        /// that is not, by reference, the list's final entry. The command runs with a null
        /// parameter, and only once CanExecute(null) allows it.
        /// </summary>
        void InfiniteListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (!(ItemsSource is IList collection) || e.Item != collection[collection.Count - 1])
            {
                return;
            }

            if (LoadMoreCommand != null && LoadMoreCommand.CanExecute(null))
            {
                LoadMoreCommand.Execute(null);
            }
        }
    }
}

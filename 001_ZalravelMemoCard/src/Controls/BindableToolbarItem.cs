/*
 * Shows or hides this toolbar item by adding it to or removing it from the ToolbarItems of the
 * page held in Parent, driven by the bindable IsVisible property. A change made while Parent is
 * null is not applied.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls
{
    public class BindableToolbarItem : ToolbarItem
    {
        public BindableToolbarItem()
        {
            InitVisibility();
        }

        private void InitVisibility()
        {
            OnIsVisibleChanged(this, false, IsVisible);
        }

        public static BindableProperty IsVisibleProperty =
            BindableProperty.Create<BindableToolbarItem, bool>(o => o.IsVisible, false,
                BindingMode.OneWay, null,
                OnIsVisibleChanged);

        public ContentPage Parent { get; set; }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        static void OnIsVisibleChanged(BindableObject bindable, bool oldValue, bool newValue)
        {
            var item = bindable as BindableToolbarItem;

            // With no Parent page there is no toolbar to change, so the call returns without doing
            // anything.
            if (item?.Parent == null) return;

            var toolBarItems = item.Parent.ToolbarItems;
            if (newValue)
            {
                // The Contains checks keep the item from being added twice or removed when it is
                // not there.
                if (!toolBarItems.Contains(item))
                    toolBarItems.Add(item);
            }
            else
            {
                if (toolBarItems.Contains(item))
                    toolBarItems.Remove(item);
            }
        }
    }
}

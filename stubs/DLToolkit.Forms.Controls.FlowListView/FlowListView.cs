// Stand-in for the DLToolkit.Forms.Controls.FlowListView package: a ListView that lays its items out in columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    /// <summary>
    /// Shows FlowItemsSource in rows of FlowColumnCount items, each built from FlowColumnTemplate.
    /// A tap on an item sets FlowLastTappedItem, then runs FlowItemTappedCommand with the item.
    /// </summary>
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowItemsSourceProperty = BindableProperty.Create(nameof(FlowItemsSource),
            typeof(IEnumerable), typeof(FlowListView), propertyChanged: OnFlowItemsSourceChanged);

        public static readonly BindableProperty FlowColumnTemplateProperty = BindableProperty.Create(nameof(FlowColumnTemplate),
            typeof(DataTemplate), typeof(FlowListView), propertyChanged: (b, o, n) => ((FlowListView)b).BuildRows());

        public static readonly BindableProperty FlowColumnCountProperty = BindableProperty.Create(nameof(FlowColumnCount),
            typeof(int?), typeof(FlowListView), propertyChanged: (b, o, n) => ((FlowListView)b).BuildRows());

        public static readonly BindableProperty FlowLastTappedItemProperty = BindableProperty.Create(nameof(FlowLastTappedItem),
            typeof(object), typeof(FlowListView), defaultBindingMode: BindingMode.OneWayToSource);

        public static readonly BindableProperty FlowItemTappedCommandProperty = BindableProperty.Create(nameof(FlowItemTappedCommand),
            typeof(ICommand), typeof(FlowListView));

        public FlowListView()
        {
            ItemTemplate = new DataTemplate(() => new RowCell(this));
            ItemTapped += OnRowTapped;
        }

        public IEnumerable FlowItemsSource
        {
            get => (IEnumerable)GetValue(FlowItemsSourceProperty);
            set => SetValue(FlowItemsSourceProperty, value);
        }

        public DataTemplate FlowColumnTemplate
        {
            get => (DataTemplate)GetValue(FlowColumnTemplateProperty);
            set => SetValue(FlowColumnTemplateProperty, value);
        }

        public int? FlowColumnCount
        {
            get => (int?)GetValue(FlowColumnCountProperty);
            set => SetValue(FlowColumnCountProperty, value);
        }

        public object FlowLastTappedItem
        {
            get => GetValue(FlowLastTappedItemProperty);
            private set => SetValue(FlowLastTappedItemProperty, value);
        }

        public ICommand FlowItemTappedCommand
        {
            get => (ICommand)GetValue(FlowItemTappedCommandProperty);
            set => SetValue(FlowItemTappedCommandProperty, value);
        }

        private int ColumnCount => Math.Max(1, FlowColumnCount ?? 1);

        private static void OnFlowItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var list = (FlowListView)bindable;
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= list.OnFlowItemsChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += list.OnFlowItemsChanged;
            list.BuildRows();
        }

        private void OnFlowItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => BuildRows();

        /// <summary>
        /// Groups the items into rows of ColumnCount, which become the ListView's items.
        /// </summary>
        private void BuildRows()
        {
            var items = FlowItemsSource?.Cast<object>().ToList() ?? new List<object>();
            ItemsSource = Enumerable.Range(0, (items.Count + ColumnCount - 1) / ColumnCount)
                .Select(row => items.Skip(row * ColumnCount).Take(ColumnCount).ToList())
                .ToList();
        }

        private void PerformTap(object item)
        {
            FlowLastTappedItem = item;
            if (FlowItemTappedCommand?.CanExecute(item) == true)
                FlowItemTappedCommand.Execute(item);
        }

        // A row of one item taps that item; the row itself stays unselected.
        private void OnRowTapped(object sender, ItemTappedEventArgs e)
        {
            SelectedItem = null;
            if (e.Item is List<object> row && row.Count == 1)
                PerformTap(row[0]);
        }

        /// <summary>
        /// A row: one column per item, each built from FlowColumnTemplate with the item as its binding context.
        /// </summary>
        private class RowCell : ViewCell
        {
            private readonly FlowListView _list;

            public RowCell(FlowListView list) => _list = list;

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                if (!(BindingContext is List<object> row) || _list.FlowColumnTemplate == null)
                {
                    View = null;
                    return;
                }
                var grid = new Grid { ColumnSpacing = 0 };
                for (var column = 0; column < _list.ColumnCount; column++)
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                for (var column = 0; column < row.Count; column++)
                {
                    var item = row[column];
                    var view = (View)_list.FlowColumnTemplate.CreateContent();
                    view.BindingContext = item;
                    view.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => _list.PerformTap(item)) });
                    Grid.SetColumn(view, column);
                    grid.Children.Add(view);
                }
                View = grid;
            }
        }
    }
}

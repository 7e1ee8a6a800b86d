// Stand-in for the Xamarin.CommunityToolkit package: StateLayout, which swaps a layout's children
// for the StateView of its current state.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    /// <summary>
    /// The states a StateLayout can show.
    /// </summary>
    public enum LayoutState
    {
        None,
        Loading,
        Success,
        Error,
        Empty
    }

    /// <summary>
    /// What a layout shows in one state: its Content, or Template repeated RepeatCount times.
    /// </summary>
    public class StateView : ContentView
    {
        public LayoutState StateKey { get; set; }

        public int RepeatCount { get; set; } = 1;

        public DataTemplate Template { get; set; }
    }

    /// <summary>
    /// Attached properties of a Layout&lt;View&gt;: when CurrentState changes to a state that one of its
    /// StateViews has, the layout shows that view instead of its children; None brings the children back.
    /// </summary>
    public static class StateLayout
    {
        public static readonly BindableProperty CurrentStateProperty = BindableProperty.CreateAttached("CurrentState",
            typeof(LayoutState), typeof(StateLayout), LayoutState.None,
            propertyChanged: (bindable, oldValue, newValue) => StateLayoutController.For(bindable)?.SwitchTo((LayoutState)newValue));

        public static readonly BindableProperty AnimateStateChangesProperty = BindableProperty.CreateAttached("AnimateStateChanges",
            typeof(bool), typeof(StateLayout), true);

        private static readonly BindablePropertyKey StateViewsPropertyKey = BindableProperty.CreateAttachedReadOnly("StateViews",
            typeof(IList<StateView>), typeof(StateLayout), null, defaultValueCreator: bindable => new List<StateView>());

        public static readonly BindableProperty StateViewsProperty = StateViewsPropertyKey.BindableProperty;

        public static LayoutState GetCurrentState(BindableObject b) => (LayoutState)b.GetValue(CurrentStateProperty);

        public static void SetCurrentState(BindableObject b, LayoutState value) => b.SetValue(CurrentStateProperty, value);

        public static bool GetAnimateStateChanges(BindableObject b) => (bool)b.GetValue(AnimateStateChangesProperty);

        public static void SetAnimateStateChanges(BindableObject b, bool value) => b.SetValue(AnimateStateChangesProperty, value);

        public static IList<StateView> GetStateViews(BindableObject b) => (IList<StateView>)b.GetValue(StateViewsProperty);
    }
}

namespace Xamarin.CommunityToolkit.Helpers
{
    using Xamarin.CommunityToolkit.UI.Views;

    /// <summary>
    /// Swaps the children of one StateLayout.
    /// </summary>
    public class StateLayoutController
    {
        private static readonly BindableProperty ControllerProperty = BindableProperty.CreateAttached("StateLayoutController",
            typeof(StateLayoutController), typeof(StateLayoutController), null);

        private readonly Layout<View> _layout;
        private List<View> _originalChildren;

        public StateLayoutController(Layout<View> layout) => _layout = layout;

        /// <summary>
        /// The controller of a layout, made on first use; null for anything that is no Layout&lt;View&gt;.
        /// </summary>
        public static StateLayoutController For(BindableObject bindable)
        {
            if (!(bindable is Layout<View> layout))
                return null;
            var controller = (StateLayoutController)layout.GetValue(ControllerProperty);
            if (controller == null)
                layout.SetValue(ControllerProperty, controller = new StateLayoutController(layout));
            return controller;
        }

        /// <summary>
        /// None restores the children; a state with a StateView shows that view (or its template, repeated);
        /// any other state leaves the layout as it is.
        /// </summary>
        public void SwitchTo(LayoutState state)
        {
            if (state == LayoutState.None)
            {
                if (_originalChildren == null)
                    return;
                _layout.Children.Clear();
                foreach (var child in _originalChildren)
                    _layout.Children.Add(child);
                _originalChildren = null;
            }
            else
            {
                var stateView = StateLayout.GetStateViews(_layout).FirstOrDefault(v => v.StateKey == state);
                if (stateView == null)
                    return;
                if (_originalChildren == null)
                    _originalChildren = _layout.Children.ToList();
                _layout.Children.Clear();
                _layout.Children.Add(Build(stateView));
            }

            if (StateLayout.GetAnimateStateChanges(_layout))
            {
                _layout.Opacity = 0;
                _ = _layout.FadeTo(1, 250);
            }
        }

        private View Build(StateView stateView)
        {
            if (stateView.Template == null)
                return stateView;
            var repeated = new StackLayout
            {
                VerticalOptions = stateView.VerticalOptions,
                HorizontalOptions = stateView.HorizontalOptions
            };
            BindableLayout.SetItemTemplate(repeated, stateView.Template);
            BindableLayout.SetItemsSource(repeated, Enumerable.Range(0, stateView.RepeatCount).ToList());
            if (_layout is Grid grid)
            {
                Grid.SetRowSpan(repeated, Math.Max(1, grid.RowDefinitions.Count));
                Grid.SetColumnSpan(repeated, Math.Max(1, grid.ColumnDefinitions.Count));
            }
            return repeated;
        }
    }
}

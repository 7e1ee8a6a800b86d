/*
 * Builds the page in code: a search header shown only when the view model allows it, and an
 * endless card set list whose loading, empty and error states swap in.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Controls.ListViews;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Overview;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews
{
    public partial class PublicCardSetPage : ContentPage
    {
        /// <summary>
        /// Turns a translation key into a binding by calling the markup extension with no service
        /// provider.
        /// </summary>
        static BindingBase Translate(string key) =>
            ((IMarkupExtension<BindingBase>)new TranslateExtensions { Text = key }).ProvideValue(null);

        /// <summary>
        /// Resources is filled first because the list later reads its item template from it.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary { { "ItemTemplate", new DataTemplate(typeof(PublicCardSetItemCell)) } };
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            SetBinding(TitleProperty, Translate("PublicCardSetsTitle"));
            Visual = VisualMarker.Material;
            SetDynamicResource(StyleProperty, "BasePage");
            Shell.SetNavBarHasShadow(this, true);

            var searchEntry = new Entry
            {
                Keyboard = Keyboard.Text,
                ClearButtonVisibility = ClearButtonVisibility.WhileEditing,
                ReturnType = ReturnType.Search,
                IsSpellCheckEnabled = false
            };
            Grid.SetRow(searchEntry, 0);
            Grid.SetColumn(searchEntry, 0);
            searchEntry.SetBinding(Entry.TextProperty, new Binding("SearchTerm", BindingMode.TwoWay));
            searchEntry.SetDynamicResource(StyleProperty, "EntryStyle");
            searchEntry.SetBinding(Entry.PlaceholderProperty, Translate("SearchFor"));
            searchEntry.Completed += Entry_SearchForResult;
            var searchBehavior = new EventToCommandBehavior { EventName = "TextChanged" };
            searchBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("SearchPublicCardSetCommand"));
            searchEntry.Behaviors.Add(searchBehavior);

            var searchIcon = new FontImageSource
            {
                FontFamily = "FontAwesomeLight",
                Size = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                Glyph = "\uF002"
            };
            searchIcon.SetDynamicResource(FontImageSource.ColorProperty, "Unselected");
            var searchButton = new Button { BackgroundColor = Color.Transparent, ImageSource = searchIcon };
            Grid.SetRow(searchButton, 0);
            Grid.SetColumn(searchButton, 2);
            searchButton.SetBinding(Button.CommandProperty, new Binding("SearchPublicCardSetCommand"));
            searchButton.SetDynamicResource(StyleProperty, "IconButtonStyle");

            var searchGrid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 10 },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = 10 }
                },
                Children = { searchEntry, searchButton }
            };
            searchGrid.SetDynamicResource(StyleProperty, "SettingsGridStyle");

            var searchFrame = new Frame { Content = new StackLayout { Children = { searchGrid } } };
            searchFrame.SetDynamicResource(StyleProperty, "DefaultFrameStyle");

            var headerGrid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                IsVisible = false,
                Padding = new Thickness(16, 8),
                Children = { searchFrame }
            };
            Grid.SetRow(headerGrid, 0);
            var headerVisibleTrigger = new DataTrigger(typeof(Grid)) { Binding = new Binding("IsHeaderVisible"), Value = "True" };
            headerVisibleTrigger.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
            headerGrid.Triggers.Add(headerVisibleTrigger);
            var headerHiddenTrigger = new DataTrigger(typeof(Grid)) { Binding = new Binding("IsHeaderVisible"), Value = "False" };
            headerHiddenTrigger.Setters.Add(new Setter { Property = HeightRequestProperty, Value = 0d });
            headerGrid.Triggers.Add(headerHiddenTrigger);

            var loadingStateView = new StateView
            {
                StateKey = LayoutState.Loading,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                RepeatCount = 4,
                Template = new DataTemplate(LoadSkeletonTemplate)
            };

            var emptyIcon = new FontImageSource { Size = 100, Glyph = "\uF002", Color = Color.White };
            emptyIcon.SetDynamicResource(FontImageSource.FontFamilyProperty, "FontAwesomeSolid");
            var emptyImage = new Image { Margin = new Thickness(0, 20, 0, 20), Aspect = Aspect.AspectFit, Source = emptyIcon };
            Grid.SetRow(emptyImage, 0);

            var noCardSetLabel = new Label
            {
                Padding = new Thickness(20, 0, 20, 20),
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                FontFamily = "FontRobotoRegular"
            };
            Grid.SetRow(noCardSetLabel, 1);
            noCardSetLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryFontColor");
            noCardSetLabel.SetBinding(Label.TextProperty, Translate("NoCardSetFound"));

            var searchTermLabel = new Label { Padding = new Thickness(40, 0, 40, 10), FontFamily = "FontRobotoRegular" };
            Grid.SetRow(searchTermLabel, 2);
            searchTermLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryFontColor");
            searchTermLabel.SetBinding(Label.TextProperty, new Binding("NoSetFoundForSearch"));

            var tryAgainLabel = new Label { Padding = new Thickness(40, 20, 40, 10), FontFamily = "FontRobotoRegular", Text = "Try another search?" };
            Grid.SetRow(tryAgainLabel, 4);
            tryAgainLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryFontColor");

            var emptyGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 40 }
                },
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children = { emptyImage, noCardSetLabel, searchTermLabel, tryAgainLabel }
            };
            emptyGrid.SetDynamicResource(StyleProperty, "SettingsGridStyle");

            var emptyBackground = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            var firstStop = new GradientStop { Offset = 0.1f };
            firstStop.SetDynamicResource(GradientStop.ColorProperty, "GradientStartColorGreen");
            emptyBackground.GradientStops.Add(firstStop);
            var middleStop = new GradientStop { Offset = 0.6f };
            middleStop.SetDynamicResource(GradientStop.ColorProperty, "GradientStartColorGreen");
            emptyBackground.GradientStops.Add(middleStop);
            var endStop = new GradientStop { Offset = 1f };
            endStop.SetDynamicResource(GradientStop.ColorProperty, "GradientEndColor");
            emptyBackground.GradientStops.Add(endStop);

            var emptyFrame = new Frame
            {
                BorderColor = Color.Transparent,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Background = emptyBackground,
                Content = new StackLayout { Children = { emptyGrid } }
            };
            emptyFrame.SetDynamicResource(StyleProperty, "DefaultFrameStyle");

            var emptyStateView = new StateView
            {
                StateKey = LayoutState.Empty,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Content = new Grid
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                    Padding = new Thickness(16, 8),
                    Children = { emptyFrame }
                }
            };

            var errorStateView = new StateView
            {
                StateKey = LayoutState.Error,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                Content = new ErrorPage()
            };

            var cardSetList = new InfiniteListView
            {
                SeparatorVisibility = SeparatorVisibility.None,
                BackgroundColor = Color.Transparent,
                ItemTemplate = (DataTemplate)Resources["ItemTemplate"],
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                IsPullToRefreshEnabled = false,
                SelectionMode = ListViewSelectionMode.None
            };
            cardSetList.SetBinding(ListView.ItemsSourceProperty, new Binding("CardSetInfos"));
            cardSetList.SetBinding(InfiniteListView.LoadMoreCommandProperty, new Binding("InfiniteCommand"));
            cardSetList.SetBinding(ListView.IsRefreshingProperty, new Binding("IsBusy", BindingMode.OneWay));
            cardSetList.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedItem"));

            var contentLayout = new StackLayout { Children = { new Grid { Children = { cardSetList } } } };
            Grid.SetRow(contentLayout, 1);
            contentLayout.SetBinding(StateLayout.CurrentStateProperty, new Binding("CurrentState", BindingMode.TwoWay));
            StateLayout.SetAnimateStateChanges(contentLayout, false);
            var stateViews = StateLayout.GetStateViews(contentLayout);
            stateViews.Add(loadingStateView);
            stateViews.Add(emptyStateView);
            stateViews.Add(errorStateView);

            Content = new ScrollView
            {
                Content = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    Children = { headerGrid, contentLayout }
                }
            };
        }
    }
}

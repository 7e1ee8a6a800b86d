/*
 * Builds the private card set page's whole visual tree in code. That tree holds the page settings,
 * a StateLayout with empty, success and loading views, and a pull-to-refresh list of card sets.
 * InitializeComponent runs top to bottom and creates the item template first, so the page
 * resources and the list share one instance. Texts come from Translate, which turns a translation
 * key into a binding, while styles and colors are looked up by key as dynamic resources. The shown
 * state, the list items, the refresh command and the busy flag all come from bindings against the
 * page's BindingContext.
 */
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.Views.Overviews.UIControls.Views;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using iOSSpecific = Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Zalravel.MemoCard.Views.Overviews {
    public partial class PrivateCardSetPage : ContentPage {
        /// <summary>
        /// Assigned near the end of InitializeComponent and null until then.
        /// </summary>
        private ListView CardSetListView;

        /// <summary>
        /// Assigns Resources and Content outright, so calling it again throws away any tree built
        /// before.
        /// </summary>
        private void InitializeComponent ()
        {
            // The new dictionary replaces whatever resources the page had. Its only key,
            // "ItemTemplate", points at the same template object the list uses below.
            var resources = new ResourceDictionary ();
            // Each row gets a fresh cell from the nested CardSetItemTemplate when it is created.
            var itemTemplate = new DataTemplate (() => new CardSetItemTemplate ().LoadDataTemplate ());
            resources.Add ("ItemTemplate", itemTemplate);
            Resources = resources;

            // On iOS this keeps content inside the safe-area insets.
            SetValue (iOSSpecific.Page.UseSafeAreaProperty, true);
            // The title is the binding Translate builds for the key, not a literal string.
            SetBinding (TitleProperty, Translate ("YourFlashCards"));
            Visual = VisualMarker.Material;
            // Dynamic resources are resolved by key from the resource hierarchy and reapplied if
            // the entry changes.
            SetDynamicResource (StyleProperty, "BasePage");
            SetDynamicResource (BackgroundColorProperty, "PageBackGroundColor");
            Shell.SetNavBarHasShadow (this, true);

            var scrollView = new ScrollView ();
            var mainLayout = new StackLayout ();
            // The bound CurrentState value picks which StateView replaces the layout's children.
            // Only when no state view is shown do the children, here the list, appear.
            mainLayout.SetBinding (StateLayout.CurrentStateProperty, "CurrentState");
            // State switches happen without a fade.
            mainLayout.SetValue (StateLayout.AnimateStateChangesProperty, false);

            // Empty state
            var emptyView = new StateView {
                StateKey = LayoutState.Empty,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };

            // One star row lets the frame fill the grid, inside 16 units of horizontal and 8 of
            // vertical padding.
            var outerGrid = new Grid {
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                Padding = new Thickness (16, 8)
            };

            var frame = new Frame { BorderColor = Color.Transparent };
            frame.SetDynamicResource (StyleProperty, "DefaultFrameStyle");
            // With the default start point of (0,0) and an end of (0,1), the gradient runs top to
            // bottom. The stops at 0.1, 0.6 and 1 place its three colors along that line.
            var background = new LinearGradientBrush { EndPoint = new Point (0, 1) };
            background.GradientStops.Add (new GradientStop (Color.FromHex ("#6FCD11"), 0.1f));
            background.GradientStops.Add (new GradientStop (Color.FromHex ("#313237"), 0.6f));
            background.GradientStops.Add (new GradientStop (Color.FromHex ("#1C1D23"), 1f));
            frame.Background = background;

            var contentGrid = new Grid ();
            contentGrid.SetDynamicResource (StyleProperty, "SettingsGridStyle");
            // Rows 0 to 5 hold, in order, the icon, two labels, a button, a label and a button.
            // Star-sized row 0 takes the leftover height, and the empty 40-unit last row leaves
            // space under the second button.
            contentGrid.RowDefinitions = new RowDefinitionCollection {
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = 40 }
            };

            var iconSource = new FontImageSource {
                Size = 100,
                Glyph = "\uF002",
                Color = Color.White
            };
            // The glyph is drawn from whichever font the FontAwesomeSolid resource names.
            iconSource.SetDynamicResource (FontImageSource.FontFamilyProperty, "FontAwesomeSolid");
            var icon = new Image {
                Margin = new Thickness (0, 20, 0, 20),
                Aspect = Aspect.AspectFit,
                Source = iconSource
            };
            Grid.SetRow (icon, 0);
            contentGrid.Children.Add (icon);

            var noCardSetLabel = new Label {
                Padding = new Thickness (20, 0, 20, 20),
                FontSize = Device.GetNamedSize (NamedSize.Title, typeof (Label)),
                FontFamily = "FontRobotoRegular"
            };
            noCardSetLabel.SetDynamicResource (Label.TextColorProperty, "SecondaryFontColor");
            noCardSetLabel.SetBinding (Label.TextProperty, Translate ("NoCardSetFound"));
            Grid.SetRow (noCardSetLabel, 1);
            contentGrid.Children.Add (noCardSetLabel);

            var noOwnFlashcardsLabel = new Label {
                Padding = new Thickness (40, 0, 40, 10),
                FontFamily = "FontRobotoRegular"
            };
            noOwnFlashcardsLabel.SetDynamicResource (Label.TextColorProperty, "SecondaryFontColor");
            noOwnFlashcardsLabel.SetBinding (Label.TextProperty, Translate ("NoOwnFlashcards"));
            Grid.SetRow (noOwnFlashcardsLabel, 2);
            contentGrid.Children.Add (noOwnFlashcardsLabel);

            var addCardSetButton = new Button { Margin = new Thickness (40, 0, 40, 10) };
            addCardSetButton.SetDynamicResource (StyleProperty, "TransparentWhiteBorderFontButton");
            addCardSetButton.SetBinding (Button.TextProperty, Translate ("CreateNewCardSet"));
            // Command bindings are resolved by property name, so tapping runs that command on the
            // BindingContext.
            addCardSetButton.SetBinding (Button.CommandProperty, "ExecuteAddNewCardSet");
            Grid.SetRow (addCardSetButton, 3);
            contentGrid.Children.Add (addCardSetButton);

            var searchPublicLabel = new Label {
                Padding = new Thickness (40, 20, 40, 10),
                FontFamily = "FontRobotoRegular"
            };
            searchPublicLabel.SetDynamicResource (Label.TextColorProperty, "SecondaryFontColor");
            searchPublicLabel.SetBinding (Label.TextProperty, Translate ("SearchInPublicCardSets"));
            Grid.SetRow (searchPublicLabel, 4);
            contentGrid.Children.Add (searchPublicLabel);

            var publicCardSetsButton = new Button { Margin = new Thickness (40, 0, 40, 0) };
            publicCardSetsButton.SetDynamicResource (StyleProperty, "TransparentWhiteBorderFontButton");
            publicCardSetsButton.SetBinding (Button.TextProperty, Translate ("PublicCardSets"));
            publicCardSetsButton.SetBinding (Button.CommandProperty, "ExecutePublicCardSetPage");
            Grid.SetRow (publicCardSetsButton, 5);
            contentGrid.Children.Add (publicCardSetsButton);

            var frameLayout = new StackLayout ();
            frameLayout.Children.Add (contentGrid);
            frame.Content = frameLayout;
            outerGrid.Children.Add (frame);
            emptyView.Content = outerGrid;
            // GetStateViews returns the layout's attached list of state views, and adding this
            // view registers it for the Empty state.
            StateLayout.GetStateViews (mainLayout).Add (emptyView);

            // Success state
            var successView = new StateView {
                StateKey = LayoutState.Success,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                Content = new NotLoggedInPage ()
            };
            // In the Success state the layout shows a NotLoggedInPage instance.
            StateLayout.GetStateViews (mainLayout).Add (successView);

            // Loading state
            var loadingView = new StateView {
                StateKey = LayoutState.Loading,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                RepeatCount = 4
            };
            // The skeleton placeholder template comes from LoadDataTemplate.
            loadingView.Template = LoadDataTemplate ();
            // With RepeatCount 4, StateLayout shows four copies of this template while loading.
            StateLayout.GetStateViews (mainLayout).Add (loadingView);

            // RecycleElement reuses cells as rows scroll, so each cell has to take its values from
            // bindings to the current item. RefreshControlColor reads Primary once and does not
            // follow later changes; the indexer throws if the key is missing, and the cast throws
            // if the value is not a Color.
            CardSetListView = new ListView (ListViewCachingStrategy.RecycleElement) {
                SeparatorVisibility = SeparatorVisibility.None,
                SelectionMode = ListViewSelectionMode.None,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                ItemTemplate = itemTemplate,
                HasUnevenRows = true,
                RefreshControlColor = (Color)Application.Current.Resources["Primary"],
                IsPullToRefreshEnabled = true,
                Header = new PrivateCardSetHeader ()
            };
            // A pull-down runs ExecuteSynchronisation. Because IsRefreshing is bound to IsBusy,
            // the spinner stays until IsBusy turns false.
            CardSetListView.SetBinding (ListView.ItemsSourceProperty, "CardSetInfos");
            CardSetListView.SetBinding (ListView.RefreshCommandProperty, "ExecuteSynchronisation");
            CardSetListView.SetBinding (ListView.IsRefreshingProperty, "IsBusy");

            // The list is an ordinary child of the layout.
            mainLayout.Children.Add (CardSetListView);
            // The whole state layout sits inside a ScrollView, which becomes the page content.
            scrollView.Content = mainLayout;
            Content = scrollView;
        }

        /// <summary>
        /// Each call builds a new binding for one key, so every text on the page gets its own
        /// binding.
        /// </summary>
        private static BindingBase Translate (string key)
        {
            // The cast selects the generic interface, so ProvideValue returns a BindingBase that
            // SetBinding takes directly. The service provider argument is null.
            return ((IMarkupExtension<BindingBase>)new TranslateExtensions { Text = key }).ProvideValue (null);
        }
    }
}

/*
 * Builds the public card-set detail screen in code and binds it to the view model given to the
 * constructor. A state container shows a skeleton while CurrentState is Loading. Otherwise a
 * scrollable grid shows a framed header with name, description, counters and a copy button above
 * the card list.
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using Zalravel.MemoCard.Controls;
using Zalravel.MemoCard.ViewModels.Overview;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Essentials;
using Microcharts;
using SkiaSharp;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Zalravel.MemoCard.Controls.Card;
using Zalravel.MemoCard.Helpers.Resource;

namespace Zalravel.MemoCard.Views.Overviews
{
    public partial class PublicCardSetDetailPage : ContentPage
    {
        readonly PublicCardSetDetailViewModel _vm;

        public PublicCardSetDetailPage(PublicCardSetDetailViewModel vm)
        {
            InitializeComponent();
            // A null view model raises ArgumentException here. The bindings made in
            // InitializeComponent resolve only once this BindingContext is set.
            BindingContext = _vm = vm ?? throw new ArgumentException(nameof(vm));
        }

        private void InitializeComponent()
        {
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this, true);
            SetBinding(TitleProperty, Translate("CardSetDetailsTitle"));
            Visual = VisualMarker.Material;
            SetDynamicResource(StyleProperty, "BasePage");
            Shell.SetNavBarHasShadow(this, true);

            var stateContainer = new StackLayout();
            stateContainer.SetBinding(StateLayout.CurrentStateProperty, new Binding("CurrentState", BindingMode.TwoWay));
            stateContainer.SetValue(StateLayout.AnimateStateChangesProperty, false);

            var loadingView = new StateView
            {
                StateKey = LayoutState.Loading,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                Template = new DataTemplate(new SkeletonTemplateLoader().LoadDataTemplate)
            };
            ((ICollection<StateView>)stateContainer.GetValue(StateLayout.StateViewsProperty)).Add(loadingView);

            var pageGrid = new Grid
            {
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto, *"),
                Padding = new Thickness(16, 8)
            };

            var frame = new Frame();
            frame.SetDynamicResource(StyleProperty, "DefaultFrameStyle");

            var frameStack = new StackLayout();

            var detailGrid = new Grid
            {
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,1, Auto, 1,Auto, 1,Auto")
            };
            detailGrid.SetDynamicResource(StyleProperty, "SettingsGridStyle");

            var nameLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center
            };
            nameLabel.SetBinding(Label.TextProperty, "PublicCardSetDetail.CardSetName");
            nameLabel.SetDynamicResource(Label.TextColorProperty, "Primary");
            Grid.SetRow(nameLabel, 0);
            detailGrid.Children.Add(nameLabel);

            detailGrid.Children.Add(CreateSeparator(1));

            var descriptionLabel = new Label
            {
                Padding = new Thickness(0, 10, 0, 10),
                VerticalTextAlignment = TextAlignment.Center
            };
            descriptionLabel.SetBinding(Label.TextProperty, "PublicCardSetDetail.CardSetDesc");
            descriptionLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryFontColor");
            Grid.SetRow(descriptionLabel, 2);
            detailGrid.Children.Add(descriptionLabel);

            detailGrid.Children.Add(CreateSeparator(3));

            detailGrid.Children.Add(CreateCounterLabel(LayoutOptions.Start, "\uF06E", "PublicCardSetDetail.ViewCount"));
            detailGrid.Children.Add(CreateCounterLabel(LayoutOptions.Center, "\uF019", "PublicCardSetDetail.DownloadCount"));
            detailGrid.Children.Add(CreateCounterLabel(LayoutOptions.End, "\uF005", "PublicCardSetDetail.Rating"));

            detailGrid.Children.Add(CreateSeparator(5));

            var copyButton = new Button
            {
                Margin = new Thickness(10, 10, 10, 10)
            };
            copyButton.SetDynamicResource(StyleProperty, "PrimaryColorFullButton");
            copyButton.SetBinding(Button.TextProperty, Translate("CopyCardSet"));
            copyButton.SetBinding(Button.CommandProperty, "CopyCardSetCommand");
            Grid.SetRow(copyButton, 6);
            detailGrid.Children.Add(copyButton);

            frameStack.Children.Add(detailGrid);
            frame.Content = frameStack;
            pageGrid.Children.Add(frame);

            var cardList = new PublicCardHolderListView(ListViewCachingStrategy.RecycleElementAndDataTemplate);
            Grid.SetRow(cardList, 1);
            cardList.SetBinding(PublicCardHolderListView.CardsProperty, new Binding("Cards", BindingMode.TwoWay));
            cardList.SetBinding(ListView.IsRefreshingProperty, new Binding("IsBusy", BindingMode.OneWay));
            pageGrid.Children.Add(cardList);

            stateContainer.Children.Add(pageGrid);

            Content = new ScrollView
            {
                Content = stateContainer
            };
        }

        private static BindingBase Translate(string key)
        {
            // ProvideValue gets a null service provider, and the binding it returns gives
            // translated text for the page title and copy button.
            return ((IMarkupExtension<BindingBase>)new TranslateExtensions { Text = key }).ProvideValue(null);
        }

        private static BoxView CreateSeparator(int row)
        {
            var separator = new BoxView
            {
                HeightRequest = 1
            };
            separator.SetDynamicResource(BoxView.ColorProperty, "SeparatorColor");
            // Callers pass detailGrid's odd rows 1, 3 or 5, which are one unit high and hold only
            // a line.
            Grid.SetRow(separator, row);
            return separator;
        }

        private static Label CreateCounterLabel(LayoutOptions horizontalOptions, string icon, string valuePath)
        {
            var iconSpan = new Span
            {
                FontFamily = "FontAwesomeSolid",
                Text = icon
            };
            iconSpan.SetDynamicResource(Span.TextColorProperty, "Primary");

            var valueSpan = new Span();
            valueSpan.SetBinding(Span.TextProperty, valuePath);

            var formattedText = new FormattedString();
            formattedText.Spans.Add(iconSpan);
            formattedText.Spans.Add(new Span { Text = "   " });
            formattedText.Spans.Add(valueSpan);

            var label = new Label
            {
                HorizontalOptions = horizontalOptions,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                FormattedText = formattedText
            };
            // All three counters share row 4. Their Start, Center and End options place them side
            // by side.
            Grid.SetRow(label, 4);
            return label;
        }
    }
}

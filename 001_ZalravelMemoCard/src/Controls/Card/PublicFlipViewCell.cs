/*
 * Builds a list cell that shows a card's front and back HTML stacked in the same grid cell and
 * flips between them on tap. The constructor sets the UI culture from the stored app settings and
 * then builds both sides through CreateCardSiteGrid and CreateAutoSizeWebView.
 * CreateAutoSizeWebView leaves the two HtmlWebViewSource fields pointing at the sources the web
 * views show, and OnBindingContextChanged later writes the card's texts into them. A transparent
 * CardFrame on top takes the taps, and its HideBackView flag decides whether OnFrameTapped runs
 * ShowProfileAsync or HideProfileAsync.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Controls.WebView;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Zalravel.MemoCard.Helpers.Resource;

namespace Zalravel.MemoCard.Controls.Card
{
    public class PublicFlipViewCell : ViewCell
    {
        /// <summary>
        /// These receive the bound card's HTML in OnBindingContextChanged. CreateAutoSizeWebView
        /// replaces each one with the source that is attached to a web view.
        /// </summary>
        private HtmlWebViewSource _frontHtmlWebView;
        private HtmlWebViewSource _backHtmlWebView;

        #region Constructor
        public PublicFlipViewCell()
        {
            var appSettingService = Container.Current.Services.GetService<IAppSettingService>();
            // Waits synchronously for the settings. A null settings object or a null language
            // falls back to "en". The culture must be set here, before the header and footer
            // labels below are translated.
            var appSettings = Task.Run(() => appSettingService.GetAppSettingAsync()).Result;
            LocalizationResourceManager.Instance.SetCulture(System.Globalization.CultureInfo.GetCultureInfo(appSettings?.PreferredLanguage ?? "en"));

            var cardFrame = new Frame
            {
                Padding = new Thickness(0,0,0,5),
                Margin = new Thickness(0, 5, 0, 5)
            };

            cardFrame.SetDynamicResource(VisualElement.StyleProperty, "DefaultFrameStyle");
            
            _frontHtmlWebView = new HtmlWebViewSource();
            _backHtmlWebView = new HtmlWebViewSource();

            var cardViewGrid = new Grid
            {
                Padding = 0
            };
            // Row 1 holds the card; rows 0 and 2 are fixed spacers of 5 and 2 units.
            cardViewGrid.RowDefinitions.Add(new RowDefinition { Height = 5});
            cardViewGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            cardViewGrid.RowDefinitions.Add(new RowDefinition { Height = 2});

            var frontViewGrid = CreateCardSiteGrid("front", false);

            // The front, the back and the tab frame all go into row 1, column 0, so they overlap.
            // The tab frame is added last, so it sits on top and catches the taps.
            cardViewGrid.Children.Add(frontViewGrid,0,1);

            var backViewGrid = CreateCardSiteGrid("back", true);
            cardViewGrid.Children.Add(backViewGrid,0,1);

            var tabFrame = CreateTabFrame(frontViewGrid, backViewGrid);

            cardViewGrid.Children.Add(tabFrame,0,1);

            cardFrame.Content = cardViewGrid;

            View = cardFrame;
        }
        #endregion

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            var currentCard = BindingContext as ViewCardModel;
            // Any other binding context, null included, leaves the HTML that was set before
            // unchanged.
            if (currentCard == null)
                return;

            _frontHtmlWebView.Html = currentCard.FrontText;
            _backHtmlWebView.Html = currentCard.BackText;
        }

        #region Create Card Frame-Related Grid

        private Grid CreateCardSiteGrid(string cardSite, bool isHidden)
        {
            // isHidden only sets the starting opacity, so the back begins invisible; the flip
            // animations change the opacity later.
            var cardViewGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Opacity = isHidden == true ? 0 : 1
            };

            var cardWithMarginViewGrid = new Grid();
            cardWithMarginViewGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star});

            var cardViewFrame = new Frame()
            {
                Margin = new Thickness(15, 0, 15, 0),
                Padding = 1,
                BorderColor = Color.FromHex("#e0e0e0"),
                CornerRadius = 3.0f,
                HasShadow = false,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // The rows are a 20-unit header, a 1-unit separator line, the web view taking the
            // rest, and a 30-unit footer hint.
            var cardsWithHeaderAndFooterViewGrid = new Grid();
            cardsWithHeaderAndFooterViewGrid.RowDefinitions.Add(new RowDefinition { Height = 20 });
            cardsWithHeaderAndFooterViewGrid.RowDefinitions.Add(new RowDefinition { Height = 1 });
            cardsWithHeaderAndFooterViewGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            cardsWithHeaderAndFooterViewGrid.RowDefinitions.Add(new RowDefinition { Height = 30 });

            var headerLabel = new Label { Text = cardSite=="front"? "FrontText".GetTranslation() : "BackText".GetTranslation(), TextColor = Color.FromHex("#4c4c4c"),Margin=new Thickness(3,1,3,1) };
            cardsWithHeaderAndFooterViewGrid.Children.Add(headerLabel,0,0);

            var separationLine = new BoxView { Color = Color.FromHex("#e0e0e0") };
            cardsWithHeaderAndFooterViewGrid.Children.Add(separationLine, 0, 1);

            var autoSizeWebView = CreateAutoSizeWebView(cardSite);
            cardsWithHeaderAndFooterViewGrid.Children.Add(autoSizeWebView, 0, 2);
            
            // Any cardSite other than "front" or "back" gets an empty footer.
            var footerText = new Label
            {
                TextColor = Color.FromHex("#4c4c4c"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Text = cardSite=="front"? "ButtonShowAnswer".GetTranslation(): cardSite=="back"? "ButtonShowQuestion".GetTranslation(): string.Empty
            };

            cardsWithHeaderAndFooterViewGrid.Children.Add(footerText, 0, 3);

            cardViewFrame.Content = cardsWithHeaderAndFooterViewGrid;

            cardWithMarginViewGrid.Children.Add(cardViewFrame, 0, 0);
            cardViewGrid.Children.Add(cardWithMarginViewGrid, 0, 0);

            return cardViewGrid;
        }

        private CardFrame CreateTabFrame(Grid frontViewGrid, Grid backViewGrid)
        {
            // The transparent background lets the frame cover both sides without hiding them.
            // FrontView and BackView carry the grids to the tap handler, which reads them back
            // from the sender.
            var frame = new CardFrame
            {
                HeightRequest = 200,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                BackView = backViewGrid,
                FrontView = frontViewGrid
            };

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += OnFrameTapped;
            frame.GestureRecognizers.Add(tapGesture);

            // False here means the front is showing, so the first tap runs ShowProfileAsync.
            frame.HideBackView = false;
            frame.HideFrontView = false;

            return frame;
        }

        private AutoSizeWebView CreateAutoSizeWebView(string cardSite)
        {
            var autoSizeWebView = new AutoSizeWebView();

            switch (cardSite)
            {
                case "front":
                    // Replacing the field makes it the same source the web view displays, so the
                    // Html writes in OnBindingContextChanged reach the screen.
                    _frontHtmlWebView = new HtmlWebViewSource();
                    autoSizeWebView.Source = _frontHtmlWebView;
                    break;
                case "back":
                    _backHtmlWebView = new HtmlWebViewSource();
                    autoSizeWebView.Source = _backHtmlWebView;
                    break;
                default:
                    var htmlWebViewSource = new HtmlWebViewSource();
                    htmlWebViewSource.SetBinding(HtmlWebViewSource.HtmlProperty, string.Empty);
                    autoSizeWebView.Source = htmlWebViewSource;
                    break;
            }

            return autoSizeWebView;
        }

        #endregion

        private async void OnFrameTapped(object sender, EventArgs e)
        {
            var backViewGrid = ((CardFrame)sender).BackView;
            var frontViewGrid = ((CardFrame)sender).FrontView;

            // True means the back is currently showing. The flag changes only after the animation
            // has finished.
            if (((CardFrame)sender).HideBackView)
            {
                await HideProfileAsync(backViewGrid, frontViewGrid);

                ((CardFrame)sender).HideBackView = false;
            }
            else
            {
                await ShowProfileAsync(backViewGrid, frontViewGrid);
                ((CardFrame)sender).HideBackView = true;
            }

        }

        private async Task HideProfileAsync(VisualElement backViewGrid, VisualElement frontViewGrid)
        {
            // Turns the back edge-on (-90°) over 80 ms, hides it, and then rotates the front from
            // the 90° left by ShowProfileAsync back to 0°, about 160 ms in total.
            await backViewGrid.RotateYTo(-90, 80U, Easing.CubicIn);
            backViewGrid.Opacity = 0;

            await frontViewGrid.RotateYTo(0, 80U, Easing.CubicOut);
        }

        private async Task ShowProfileAsync(VisualElement backViewGrid, VisualElement frontViewGrid)
        {
            // Turns the front edge-on, then reveals the back and rotates it to face forward. On
            // the first flip the back is already at 0°, so only the front visibly turns; after
            // that the back comes from -90°.
            await frontViewGrid.RotateYTo(90, 80U, Easing.CubicIn);
            backViewGrid.Opacity = 1;
            await backViewGrid.RotateYTo(0, 80U, Easing.CubicOut);
        }
    }
}

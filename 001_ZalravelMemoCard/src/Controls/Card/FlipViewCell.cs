/*
 * Builds a list cell that shows one card's front and back HTML stacked in the same grid row, with
 * a transparent tap frame on top that flips between the two sides by rotating them around the Y
 * axis. Below the card sits a bar with delete and edit buttons. The constructor resolves services
 * from the container, sets the UI culture from stored settings and builds the layout. The
 * HtmlWebViewSource fields it ends up with are the ones attached to the web views, and
 * OnBindingContextChanged copies the bound card's texts into them. Delete asks for confirmation,
 * removes the card on the server and then locally, and broadcasts a message on success; edit loads
 * the local card and navigates to the edit route.
 */
#nullable disable

using Acr.UserDialogs;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Control.Enum;
using Zalravel.MemoCard.Controls.Extensions;
using Zalravel.MemoCard.Controls.WebView;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Resource;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls.Card
{
    public class FlipViewCell : ViewCell
    {
        private readonly IDialogHelper _dialogHelper;
        private readonly ICardService _cardService;
        private readonly ICardAnswerService _cardAnswerService;
        /// <summary>
        /// Message name sent through MessagingCenter, with this cell as sender, after a card has
        /// been deleted on the server and locally; subscribers must listen for the FlipViewCell
        /// sender type with this name.
        /// </summary>
        public const string MessageCenterSuccess = "DeleteCardSuccessed";
        /// <summary>
        /// Reassigned in CreateAutoSizeWebView, so after construction these hold the sources
        /// actually attached to the front and back web views, which OnBindingContextChanged writes
        /// into.
        /// </summary>
        private HtmlWebViewSource _frontHtmlWebView;
        private HtmlWebViewSource _backHtmlWebView;

        public FlipViewCell()
        {
            _cardService = Container.Current.Services.GetService<ICardService>();
            _dialogHelper = Container.Current.Services.GetService<IDialogHelper>();
            _cardAnswerService = Container.Current.Services.GetService<ICardAnswerService>();
            var appSettingService = Container.Current.Services.GetService<IAppSettingService>();
            // Waits synchronously for the settings read; a null settings object and a null
            // PreferredLanguage both fall back to "en". The culture is set here, before the layout
            // and its translated texts are created.
            var appSettingAsync = Task.Run(async () => await appSettingService.GetAppSettingAsync());
            LocalizationResourceManager.Instance.SetCulture(CultureInfo.GetCultureInfo(appSettingAsync.Result?.PreferredLanguage ?? "en"));

            var frameContent = new Frame
            {
                Padding = new Thickness(0, 0, 0, 5),
                Margin = new Thickness(0, 5, 0, 5)
            };
            frameContent.SetDynamicResource(VisualElement.StyleProperty, "DefaultFrameStyle");

            _frontHtmlWebView = new HtmlWebViewSource();
            _backHtmlWebView = new HtmlWebViewSource();
            var frameContentGrid = new Grid
            {
                Padding = 0
            };
            // Three rows: a 5-unit top spacer, the card area that takes the remaining height, and
            // the 52-unit menu bar.
            frameContentGrid.RowDefinitions.Add(new RowDefinition { Height = 5 });
            frameContentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            frameContentGrid.RowDefinitions.Add(new RowDefinition { Height = 52 });
            frameContentGrid.Children.Add(CreateMenuBarBottom(), 0, 2);

            // The front grid, the back grid and then the tap frame all share row 1. The back grid
            // starts at opacity 0, so only the front is visible at first.
            var frontCardSiteViewGrid = CreateCardSiteGrid("front", false);
            frameContentGrid.Children.Add(frontCardSiteViewGrid, 0, 1);

            var backCardSiteViewGrid = CreateCardSiteGrid("back", true);
            frameContentGrid.Children.Add(backCardSiteViewGrid, 0, 1);

            // Added last, the tap frame lies on top of both sides and receives the taps that flip
            // the card.
            var tabFrame = CreateTabFrame(frontCardSiteViewGrid, backCardSiteViewGrid);
            frameContentGrid.Children.Add(tabFrame, 0, 1);

            frameContent.Content = frameContentGrid;
            View = frameContent;
        }

        protected override void OnBindingContextChanged()
        {

            base.OnBindingContextChanged();

            // Cells are reused as the list scrolls; a context that is not a ViewCardModel,
            // including null, leaves the previous HTML in place.
            if (!(BindingContext is ViewCardModel model)) return;

            _frontHtmlWebView.Html = model.FrontText;
            _backHtmlWebView.Html = model.BackText;
        }

        private StackLayout CreateMenuBarBottom()
        {
            StackLayout stackLayout = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0) // left, top, right, bottom
            };
            // Menu Button Grid
            var menuButtonGrid = new Grid();
            menuButtonGrid.RowDefinitions.Add(new RowDefinition { Height = 45 });
            menuButtonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            menuButtonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });

            var deleteButton = CreateMenuButton("ButtonDelete".GetTranslation(), "#d62c1a", "\uf2ed");
            // Binding to "." makes the command parameter the cell's own binding context, which the
            // click handlers read back as the ViewCardModel.
            deleteButton.SetBinding(Button.CommandParameterProperty, new Binding(".", BindingMode.Default));
            deleteButton.Clicked += (sender, e) =>
            {
                var button = (Button)sender;
                var item = (ViewCardModel)button.CommandParameter;
                // The card is captured before the dialog opens; the confirm dialog runs on the
                // main thread, and deletion follows only when OK is chosen.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    var delete = await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig()
                    {
                        Title = "ButtonDeleteCard".GetTranslation(),
                        Message = "CantUndoMessage".GetTranslation(),
                        OkText = "OK",
                        CancelText = "ButtonCancel".GetTranslation()
                    });

                    if (delete)
                    {
                        await DeleteCardAsync(item.CardId);
                    }
                });
            };
            menuButtonGrid.Children.Add(deleteButton, 0, 0);

            var editButton = CreateMenuButton("ButtonEdit".GetTranslation(), "#6fcd11", "\uf303");
            editButton.SetBinding(Button.CommandParameterProperty, new Binding(".", BindingMode.Default));
            editButton.Clicked += (sender, e) =>
            {
                var card = ((Button)sender).CommandParameter as ViewCardModel;
                // Editing reads the local copy of the card, not the bound model. Answers are
                // loaded only for multiple-choice cards, and other types pass an empty list. If
                // the card is missing locally, a general error is shown and no navigation happens.
                var cardDb = _cardService.GetLocal(card.CardId);
                if (cardDb != null)
                {
                    List<CardAnswer> cardAnswers = new List<CardAnswer>();
                    if (cardDb.ControlType == (int)CardType.MultipleChoice)
                    {
                        cardAnswers = _cardAnswerService.GetLocalCardAnswer(card.CardId).ToList();
                    }

                    ((AppShell)Shell.Current).EditCard = cardDb.ToEditCard(cardAnswers, ModifyState.Update);
                    // The shell property is assigned first and navigation to the "EditCard" route
                    // starts afterwards, so the card travels through the shell rather than through
                    // the route.
                    Shell.Current.GoToAsync("EditCard");
                }
                else
                {
                    _dialogHelper.ShowGeneralError("ErrorTitle".GetTranslation(), "ErrorGeneralMessage".GetTranslation());
                }
            };
            menuButtonGrid.Children.Add(editButton, 1, 0);

            stackLayout.Children.Add(menuButtonGrid);

            return stackLayout;
        }

        private async Task DeleteCardAsync(Guid cardId)
        {
            // Without internet access only a toast appears, and nothing is deleted locally either.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // The loading indicator is disposed when the using block ends, on both the failure
                // return and the success path.
                using (UserDialogs.Instance.Loading("DeleteCardInProgress".GetTranslation()))
                {
                    // The server deletion comes first; the local card is removed only when the
                    // server reports success, so a failed call leaves the local card in place.
                    var isDeleteData = await _cardService.DeleteCardOnServerAsync(cardId, ((AppShell)Shell.Current).McUser.UserId, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);

                    if (!isDeleteData)
                    {
                        await _dialogHelper.AlertAsync("ErrorTitle".GetTranslation(), "ErrorDeleteCard".GetTranslation(), "Ok");
                        return;
                    }
                    await _cardService.DeleteCardLocalAsync(cardId, ((AppShell)Shell.Current).McUser.UserId);

                    _dialogHelper.ShowToast("DeleteCardSuccess".GetTranslation(), ToastPosition.Bottom, AlertType.Success);
                    // Sent only after both deletions succeed.
                    MessagingCenter.Send(this, MessageCenterSuccess);
                }
            }
            else
            {
                _dialogHelper.ShowNoConnectionToast("ErrorConnectionMessage".GetTranslation());
            }
        }

        private Button CreateMenuButton(string buttonText, string buttonColor, string iconGlyph)
        {
            // The icon glyph comes from the FontAwesomeLight font and sits left of the text with
            // no spacing; the height of 45 matches the single 45-unit row of the menu grid.
            var menuButton = new Button
            {
                ImageSource = new FontImageSource { FontFamily = "FontAwesomeLight", Glyph = iconGlyph, Size = Device.GetNamedSize(NamedSize.Medium, typeof(ImageSource)) },
                ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Left, 0),
                HeightRequest = 45,
                Text = buttonText,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.FromHex("#FFFFFF"),
                BackgroundColor = Color.FromHex(buttonColor),
                CornerRadius = 3,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button))
            };
            return menuButton;
        }

        /// <summary>
        /// Builds one side as a bordered frame with four rows: a 20-unit label, a 1-unit separator
        /// line, the star-sized web view and a 30-unit hint. cardSite "front" gives the FrontText
        /// label and the ShowAnswer hint, while "back" gives BackText and ShowQuestion. isHidden
        /// only sets the starting opacity.
        /// </summary>
        private Grid CreateCardSiteGrid(string cardSite, bool isHidden)
        {
            var viewGrid = new Grid()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Opacity = isHidden ? 0 : 1
            };
            var frontContentGrid = new Grid();

            frontContentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var backgroundFrameFront = new Frame
            {
                Margin = new Thickness(15, 0, 15, 0),
                Padding = 1,
                BorderColor = Color.FromHex("#e0e0e0"),
                CornerRadius = 3,
                HasShadow = false,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var frontCardSiteGrid = new Grid();

            frontCardSiteGrid.RowDefinitions.Add(new RowDefinition { Height = 20 });
            frontCardSiteGrid.RowDefinitions.Add(new RowDefinition { Height = 1 });
            frontCardSiteGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            frontCardSiteGrid.RowDefinitions.Add(new RowDefinition { Height = 30 });

            var cardSiteLabel = new Label
            {
                Text = cardSite == "front" ? "FrontText".GetTranslation() : "BackText".GetTranslation(),
                TextColor = Color.FromHex("#4c4c4c"),
                Margin = new Thickness(3, 1, 3, 1)
            };
            frontCardSiteGrid.Children.Add(cardSiteLabel, 0, 0);

            var separatorLine = new BoxView
            {
                Color = Color.FromHex("#e0e0e0"),
            };
            frontCardSiteGrid.Children.Add(separatorLine, 0, 1);

            // For "front" or "back" this also reassigns the matching HtmlWebViewSource field.
            var htmlView = CreateAutoSizeWebView(cardSite);
            frontCardSiteGrid.Children.Add(htmlView, 0, 2);

            var cardActionToShowBack = new Label
            {
                TextColor = Color.FromHex("#4c4c4c"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Text = cardSite == "front" ? "ButtonShowAnswer".GetTranslation()
                : cardSite == "back" ? "ButtonShowQuestion".GetTranslation()
                : string.Empty
            };
            frontCardSiteGrid.Children.Add(cardActionToShowBack, 0, 3);

            backgroundFrameFront.Content = frontCardSiteGrid;
            frontContentGrid.Children.Add(backgroundFrameFront, 0, 0);
            viewGrid.Children.Add(frontContentGrid, 0, 0);

            return viewGrid;
        }

        /// <summary>
        /// Returns the transparent tap layer, which keeps references to both side grids so
        /// OnFrameTapped can animate them from the sender alone.
        /// </summary>
        private CardFrame CreateTabFrame(Grid frontViewGrid, Grid backViewGrid)
        {
            var tapFrame = new CardFrame
            {
                HeightRequest = 200,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                BackView = backViewGrid,
                FrontView = frontViewGrid
            };
            var tapFrameGestureRecognizer = new TapGestureRecognizer();
            tapFrameGestureRecognizer.Tapped += OnFrameTapped;
            tapFrame.GestureRecognizers.Add(tapFrameGestureRecognizer);
            // With HideBackView false, the first tap runs ShowProfileAsync.
            tapFrame.HideBackView = false;
            tapFrame.HideFrontView = false;
            return tapFrame;
        }

        private AutoSizeWebView CreateAutoSizeWebView(string cardSite)
        {
            var htmlView = new AutoSizeWebView();
            switch (cardSite)
            {
                case "front":
                    _frontHtmlWebView = new HtmlWebViewSource();
                    htmlView.Source = _frontHtmlWebView;
                    break;
                case "back":
                    _backHtmlWebView = new HtmlWebViewSource();
                    htmlView.Source = _backHtmlWebView;
                    break;
                default:
                    var webViewSource = new HtmlWebViewSource();
                    webViewSource.SetBinding(HtmlWebViewSource.HtmlProperty, string.Empty);
                    htmlView.Source = webViewSource;
                    break;
            }
            return htmlView;
        }

        /// <summary>
        /// HideBackView is true while the back is shown, and the flag changes only after the
        /// animation finishes. Example: the first tap (flag false) turns the front to 90, makes the
        /// back visible, keeps the back at 0 and sets the flag true. The second tap turns the back
        /// to -90, hides it, turns the front from 90 back to 0 and sets the flag false. Each
        /// rotation lasts 80 ms, so a flip takes about 160 ms.
        /// </summary>
        private async void OnFrameTapped(object sender, EventArgs e)
        {
            var backViewGrid = ((CardFrame)sender).BackView;
            var frontViewGrid = ((CardFrame)sender).FrontView;

            if (((CardFrame)sender).HideBackView == true)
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

        /// <summary>
        /// This reverses ShowProfileAsync. The back must drop to opacity 0 because it was added
        /// after the front in the same row and is drawn over it.
        /// </summary>
        private async Task HideProfileAsync(VisualElement backViewGrid, VisualElement frontViewGrid)
        {
            await backViewGrid.RotateYTo(-90, 80, Easing.CubicIn);
            backViewGrid.Opacity = 0;
            await frontViewGrid.RotateYTo(0, 80, Easing.CubicOut);
        }

        /// <summary>
        /// The front side is rotated edge-on to 90 and the back is made visible and turned back
        /// to 0.
        /// </summary>
        private async Task ShowProfileAsync(VisualElement backViewGrid, VisualElement frontViewGrid)
        {
            await frontViewGrid.RotateYTo(90, 80, Easing.CubicIn);
            // Making the back opaque covers the front, which lies beneath it in the same row.
            backViewGrid.Opacity = 1;
            await backViewGrid.RotateYTo(0, 80, Easing.CubicOut);
        }
    }
}

/*
 * Shows one public card set, chosen by navigation query, and lets a signed-in user copy it. Shell
 * navigation calls ApplyQueryAttributes to set CardSetId, which must happen before OnAppearing,
 * because OnAppearing treats an empty id as an error. OnAppearing takes the current user from the
 * shell, then loads the set and its cards through GetPublicCardSetDetail. CopyCardSetCommand runs
 * ExecuteCopyCardSet, which checks connectivity and sign-in before calling the card set service.
 * Loading failures are logged, shown as a general error and end with navigation back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Web;
using Acr.UserDialogs;
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Zalravel.MemoCard.Contracts.Models.CardSets;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Extensions;
using Zalravel.MemoCard.Helpers;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using McUser = Zalravel.MemoCard.Contracts.DataTable.McUser;

namespace Zalravel.MemoCard.ViewModels.Overview
{
    public class PublicCardSetDetailViewModel : BaseViewModel, IQueryAttributable
    {
        #region Private Fields

        /// <summary>
        /// Guid.Empty means no id has been applied yet, and OnAppearing rejects that state.
        /// </summary>
        private Guid _cardSetId;

        /// <summary>
        /// Null when nobody is signed in. Detail requests then send Guid.Empty as the user id, and
        /// copying asks the user to sign in.
        /// </summary>
        private McUser _mcUser;

        private PublicCardSetDetail _publicCardSetDetail;

        private ObservableCollection<ViewCardModel> _cards;

        private readonly ILogService _logService;

        private readonly IDialogHelper _dialogHelper;

        private readonly ICardSetService _cardSetService;

        private readonly IAppSettingService _appSettingService;

        private readonly ICardService _cardService;

        /// <summary>
        /// Supplied at construction and forwarded unchanged in every detail request.
        /// </summary>
        private readonly string _deviceInformation;

        private readonly IIdentityService _identityService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        #endregion

        #region IQueryAttributable

        public void ApplyQueryAttributes(IDictionary<string, string> query)
        {
            try
            {
                // The value is URL-decoded before parsing. A missing "CardSetId" key or a
                // malformed Guid throws, and the catch below handles both cases.
                CardSetId = Guid.Parse(HttpUtility.UrlDecode(query["CardSetId"]));
            }
            catch (Exception exception)
            {
                _logService.LogException("Could not apply query attributes in PublicCardSetDetailViewModel", exception,
                    LogSeverity.Critical);

                // A failed parse leaves any earlier id in place, so the page only navigates back
                // when no valid id was ever applied. The dialog is not awaited, and navigation is
                // posted to the main thread.
                if (CardSetId == Guid.Empty)
                {
                    _dialogHelper.ShowGeneralError(TranslateExtensions.GetTranslation("ErrorTitle"),
                        TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                    Device.BeginInvokeOnMainThread(async () => await Shell.Current.GoToAsync(".."));
                }
            }
        }

        #endregion

        #region QueryProperty

        /// <summary>
        /// Private, so navigation through ApplyQueryAttributes is the only way to set it.
        /// </summary>
        private Guid CardSetId
        {
            get => _cardSetId;
            set
            {
                _cardSetId = value;
                RaisePropertyChanged(() => CardSetId);
            }
        }

        public McUser McUser
        {
            get => _mcUser;
            set
            {
                _mcUser = value;
                RaisePropertyChanged(() => McUser);
            }
        }

        public PublicCardSetDetail PublicCardSetDetail
        {
            get => _publicCardSetDetail;
            set
            {
                _publicCardSetDetail = value;
                RaisePropertyChanged(() => PublicCardSetDetail);
            }
        }

        public ObservableCollection<ViewCardModel> Cards
        {
            get => _cards;
            set
            {
                _cards = value;
                RaisePropertyChanged(() => Cards);
            }
        }

        /// <summary>
        /// Every read of this property creates a new AsyncCommand wrapping ExecuteCopyCardSet.
        /// </summary>
        public IAsyncCommand CopyCardSetCommand => new AsyncCommand(ExecuteCopyCardSet);

        #endregion

        #region Constructor

        public PublicCardSetDetailViewModel(ILogService logService, IDialogHelper dialogHelper,
            ICardSetService cardSetService, IAppSettingService appSettingService, ICardService cardService,
            IIdentityService identityService, string deviceInformation, IFirebaseAnalyticsService firebaseAnalyticsService)
        {
            _logService = logService;
            _dialogHelper = dialogHelper;
            _cardSetService = cardSetService;
            _appSettingService = appSettingService;
            _deviceInformation = deviceInformation;
            _cardService = cardService;
            _identityService = identityService;
            _firebaseAnalyticsService = firebaseAnalyticsService;
        }

        #endregion

        #region BaseViewModel

        public async Task OnAppearing()
        {
            try
            {
                // The screen is tagged with the user id, or with the empty Guid's string when
                // nobody is signed in.
                _firebaseAnalyticsService.SetCurrentScreen("PublicCardSetDetailPage", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

                CurrentState = LayoutState.None;
                McUser = ((AppShell)Shell.Current).McUser;

                // Throwing here sends control to the catch, which shows the error and navigates
                // back instead of loading.
                if (CardSetId == Guid.Empty) throw new Exception("Parameter CardSetId was empty");

                CurrentState = LayoutState.Loading;
                await GetPublicCardSetDetail();
                CurrentState = LayoutState.None;
            }
            catch (Exception exception)
            {
                // Any failure in the load path ends here, including service errors and a null
                // detail result.
                _logService.LogException("Could not load public cardset detail", exception,
                    LogSeverity.Critical);
                CurrentState = LayoutState.Loading;
                await _dialogHelper.ShowGeneralError(TranslateExtensions.GetTranslation("ErrorTitle"),
                    TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                await Shell.Current.GoToAsync("..");
            }
        }

        #endregion

        #region Private Methods

        private async Task GetPublicCardSetDetail()
        {
            // The language falls back to "en" when the preferred language is null. For example, a
            // null setting gives SysLang "en".
            var appSetting = await _appSettingService.GetAppSettingAsync();
            var input = new PubilcCardSetDetailInput {CardSetId = CardSetId, UserId = McUser?.UserId ?? Guid.Empty};

            input.SysLang = appSetting.PreferredLanguage ?? "en";
            input.DeviceInformation = _deviceInformation;

            PublicCardSetDetail = await _cardSetService.GetPublicCardSetDetailAsync(input);

            // A null, empty or whitespace-only description is replaced with the translated
            // "HasNoDescription" text, so the view always has text to show.
            if (string.IsNullOrWhiteSpace(PublicCardSetDetail.CardSetDesc))
            {
                PublicCardSetDetail.CardSetDesc = TranslateExtensions.GetTranslation("HasNoDescription");
            }

            // Each load builds a fresh collection, so calling OnAppearing again replaces the cards
            // rather than adding them a second time. Each card is converted with the card service.
            Cards = new ObservableCollection<ViewCardModel>();

            foreach (var publicCardDetail in PublicCardSetDetail.Cards)
            {
                Cards.Add(publicCardDetail.ToViewCardModel(_cardService));
            }
        }

        private async Task ExecuteCopyCardSet()
        {
            // When offline, only a toast is shown and no service call is made.
            if (IsConnected())
            {
                if (McUser != null)
                {
                    // The bool result only chooses between the success toast and the error toast.
                    // Neither toast is awaited.
                    var copySuccess =
                        await _cardSetService.CopyCardSet(CardSetId, McUser.UserId);
                    if (copySuccess)
                    {
                        _dialogHelper.ShowToast(TranslateExtensions.GetTranslation("CopySuccess"),
                            ToastPosition.Top, AlertType.Success, okText: "Ok");
                    }
                    else
                    {
                        _dialogHelper.ShowToast(TranslateExtensions.GetTranslation("CopyError"), ToastPosition.Top,
                            AlertType.Error, okText: "Ok");
                    }
                }
                else
                {
                    // Nobody is signed in. If the user confirms, the current session is signed out
                    // first, then the absolute "//Login" route replaces the navigation stack.
                    if (await UserDialogs.Instance.ConfirmAsync(TranslateExtensions.GetTranslation("NotSignInText"),
                        TranslateExtensions.GetTranslation("NotSignIn"),
                        TranslateExtensions.GetTranslation("DialogSignIn"),
                        TranslateExtensions.GetTranslation("ButtonCancel")))
                    {
                        await _identityService.SignOutAsync();
                        await Shell.Current.GoToAsync("//Login");
                    }
                }
            }
            else
            {
                _dialogHelper.ShowNoConnectionToast(TranslateExtensions.GetTranslation("ErrorConnectionMessage"));
            }
        }

        #endregion
    }
}

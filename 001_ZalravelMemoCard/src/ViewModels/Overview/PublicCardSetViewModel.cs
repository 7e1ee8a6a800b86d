/*
 * Lists public card sets in pages of ten, with search, more-on-demand loading, copying a set to
 * the signed-in user and opening a detail page. OnAppearing loads the first page only when the
 * list is empty. The search and try-again commands restart from page 1 and clear the list, while
 * InfiniteCommand appends the next page. Both paths fetch through LoadCardSets, which holds IsBusy
 * for the call, so a second load started in the meantime returns at once. CurrentState and
 * IsHeaderVisible switch the view between the loading, content, empty and error layouts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Net;
using Acr.UserDialogs;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.UI.Views;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.ViewModels.Base;
using Zalravel.MemoCard.ViewModels.CardSets.Details;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Services.Firebase;

namespace Zalravel.MemoCard.ViewModels.Overview
{
    public class PublicCardSetViewModel : BaseViewModel
    {
        private readonly ICardSetService _cardSetService;
        private readonly IDialogHelper _dialogHelper;
        private readonly ILogService _logService;
        private readonly IIdentityService _identityService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        /// <summary>
        /// Number of the last page requested; it stays 0 until the first load sets it to 1.
        /// </summary>
        private int _activePage = 0;
        private string _searchTerm;
        private bool _isHeaderVisible;
        private ObservableCollection<CardSetInfo> _cardSetInfos;
        private string _noSetFoundForSearch;
        private CardSetInfo _cardSetInfo;
        /// <summary>
        /// User taken from the shell. It is null when nobody is signed in, and then copying asks
        /// the user to sign in.
        /// </summary>
        private McUser _mcUser;

        private int ActivePage
        {
            get => _activePage;
            set
            {
                _activePage = value;
                RaisePropertyChanged(() => ActivePage);
            }
        }

        public string SearchTerm
        {
            get => _searchTerm;
            set
            {
                _searchTerm = value;
                RaisePropertyChanged(() => SearchTerm);
            }
        }

        public bool IsHeaderVisible
        {
            get => _isHeaderVisible;
            set
            {
                _isHeaderVisible = value;
                RaisePropertyChanged(() => IsHeaderVisible);
            }
        }

        public ObservableCollection<CardSetInfo> CardSetInfos
        {
            get => _cardSetInfos;
            set
            {
                _cardSetInfos = value;
                RaisePropertyChanged(() => CardSetInfos);
            }
        }

        public string NoSetFoundForSearch
        {
            get => _noSetFoundForSearch;
            set
            {
                _noSetFoundForSearch = value;
                RaisePropertyChanged(() => NoSetFoundForSearch);
            }
        }

        public CardSetInfo SelectedItem
        {
            get => _cardSetInfo;
            set => SetProperty(ref _cardSetInfo, value);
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

        /// <summary>
        /// Each read of these properties creates a new command object around the same handler.
        /// </summary>
        public IAsyncCommand InfiniteCommand => new AsyncCommand(ExecuteLoadMoreCardSets);
        /// <summary>
        /// Search and try again share one handler, which resets to page 1 and uses the current
        /// SearchTerm.
        /// </summary>
        public IAsyncCommand SearchPublicCardSetCommand => new AsyncCommand( ExecuteLoadPublicCardSetCommand);
        public IAsyncCommand TryAgainCommand => new AsyncCommand(ExecuteLoadPublicCardSetCommand);
        public IAsyncCommand<CardSetInfo> GetCardSetInfoCommand => new AsyncCommand<CardSetInfo>(ExecuteLoadCardSetInfoCommand);
        public IAsyncCommand<CardSetInfo> CopyCardSetCommand => new AsyncCommand<CardSetInfo>(ExecuteCopyCardSet);

        public PublicCardSetViewModel(ICardSetService cardSetService, ILogService logService, IDialogHelper dialogHelper, IIdentityService identityService, IFirebaseAnalyticsService firebaseAnalyticsService)
        {
            _cardSetService = cardSetService;
            _logService = logService;
            _dialogHelper = dialogHelper;
            _identityService = identityService;
            _firebaseAnalyticsService = firebaseAnalyticsService;

            // The list starts empty, so the first OnAppearing sees no items and starts the first
            // load.
            CardSetInfos = new ObservableCollection<CardSetInfo>();

            // Read once here. ExecuteCopyCardSet reads the shell again, so a sign-in that happens
            // later is still seen.
            McUser = ((AppShell)Shell.Current).McUser;
            IsHeaderVisible = true;
        }

        public async Task OnAppearing()
        {
            _firebaseAnalyticsService.SetCurrentScreen("PublicCardSetPage", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());
            // A fresh load runs only when nothing is listed, so returning to the page keeps the
            // results already loaded.
            if (CardSetInfos == null || (CardSetInfos != null && !CardSetInfos.Any()))
            {
                CurrentState = LayoutState.Loading;
                // The search is reset so that the first page is unfiltered.
                SearchTerm = string.Empty;
                CardSetInfos = new ObservableCollection<CardSetInfo>();
                await ExecuteLoadPublicCardSetCommand();
            }
        }

        private async Task ExecuteLoadMoreCardSets()
        {
            // While LoadCardSets is running, IsBusy is true, so repeated requests return here
            // without asking for another page.
            if (IsBusy)
            {
                return;
            }
            if (IsConnected())
            {
                // The page is incremented before the fetch and not rolled back if it returns
                // nothing, so the next scroll asks for the page after that.
                ActivePage += 1;
                List<CardSetInfo> newCardSetInfos;
                try
                {
                    // The page size of 10 matches the first load, so each page continues where the
                    // last one ended. For example, after pages 1 and 2 the list holds up to 20
                    // items, and this call asks for page 3.
                    newCardSetInfos = await LoadCardSets(new SearchFilterInput() { CardPerPageSelected = 10, Page = ActivePage, SearchText = SearchTerm });
                }
                catch (Exception)
                {
                    // LoadCardSets has logged the error. As on the first load, the error view
                    // offers to try again, which starts over at page 1.
                    IsHeaderVisible = false;
                    CurrentState = LayoutState.Error;
                    return;
                }
                if(newCardSetInfos.Any())
                {
                    foreach (CardSetInfo cardSetInfo in newCardSetInfos)
                    {
                        CardSetInfos.Add(cardSetInfo);
                    }
                } else
                {
                    // An empty page means no further results. The message changes with the search,
                    // and "{0}" is replaced by the term in single quotes: a search for cat shows
                    // 'cat'.
                    _dialogHelper.ShowToast(string.IsNullOrEmpty(SearchTerm) ? TranslateExtensions.GetTranslation("FoundNotMoreCardSet") : TranslateExtensions.GetTranslation("FoundNotMoreCardSetWithSearch").Replace("{0}", "'" + SearchTerm + "'"), ToastPosition.Top, AlertType.Info);
                    // LayoutState.None shows the main content, so the items already loaded stay
                    // visible.
                    CurrentState = LayoutState.None;
                }
                
            } else
            {
                // When offline, ActivePage is not changed, because the increment happens only in
                // the connected branch.
                _dialogHelper.ShowNoConnectionToast(TranslateExtensions.GetTranslation("ErrorConnectionMessage"));
            }
        }

        public async Task ExecuteLoadPublicCardSetCommand()
        {
            try
            {
                // IsBusy is reset in the finally block of LoadCardSets, so a failed load does not
                // block later ones.
                if(IsBusy)
                {
                    return;
                }
                if (IsConnected())
                {
                    CurrentState = LayoutState.Loading;
                    IsHeaderVisible = true;
                    // The old results are cleared before the fetch, so they are gone even when the
                    // request fails and the error layout shows.
                    CardSetInfos.Clear();
                    ActivePage = 1;
                    // Page 1 with the current SearchTerm; ExecuteLoadMoreCardSets continues from
                    // here with page 2.
                    List<CardSetInfo> newCardSetInfos = await LoadCardSets(new SearchFilterInput() { CardPerPageSelected = 10, Page = ActivePage, SearchText = SearchTerm });
                    if(newCardSetInfos.Any())
                    {
                        CurrentState = LayoutState.None;
                        foreach (CardSetInfo cardSetInfo in newCardSetInfos)
                        {
                            CardSetInfos.Add(cardSetInfo);
                        }
                    }
                    else
                    {
                        // With no results, the message quotes the search term the same way as the
                        // end-of-list toast.
                        NoSetFoundForSearch = TranslateExtensions.GetTranslation("FoundNoCardSetWithSearch").Replace("{0}", "'" + SearchTerm + "'");
                        CurrentState = LayoutState.Empty;
                    }
                } else
                {
                    _dialogHelper.ShowNoConnectionToast(TranslateExtensions.GetTranslation("ErrorConnectionMessage"));
                }
            } catch(Exception ex)
            {
                // This also catches the exceptions that LoadCardSets rethrows after logging them,
                // so this entry adds the search term to the record.
                _logService.LogException("Could not load public flashcards for search term: " + SearchTerm, ex);
                // The header is hidden while the error shows and comes back with the next load.
                IsHeaderVisible = false;
                CurrentState = LayoutState.Error;
            }
        }

        private async Task<List<CardSetInfo>> LoadCardSets(SearchFilterInput searchFilterDto)
        {
            // IsBusy is set before any awaits, so both load methods see it and return early while
            // this fetch runs.
            IsBusy = true;

            var itemCardSetList = new List<CardSetInfo>();
            try
            {
                // The language filter is always set to All here, whatever the caller passed.
                searchFilterDto.SelectedLanguage = CardSetLanguageType.All;
                // The service result is copied into a new List, which callers can test with Any
                // and then iterate.
                itemCardSetList.AddRange((await _cardSetService.GetPublicCardSetInfoAsync(searchFilterDto)).ToList());
            }
            catch (WebException ex)
            {
                // The response URL is logged only when the server answered. Without a response,
                // the null-conditional chain yields null and the URL part of the text is blank.
                _logService.LogMessage("Could not load public flashcards", "URL: " + ex.Response?.ResponseUri?.OriginalString + " | Message: " + ex.Message, ex.StackTrace);
                throw;
            }
            catch (Exception ex)
            {
                _logService.LogException("Could not load public flashcards", ex);
                // Both handlers rethrow the exception, so each caller switches to its error
                // layout.
                throw;
            }
            finally
            {
                // The finally block clears IsBusy on success and on failure alike.
                IsBusy = false;
            }

            return itemCardSetList;
        }

        private async Task ExecuteCopyCardSet(CardSetInfo cardSetInfo)
        {
            if (IsConnected())
            {
                // The user is read again when the command runs, because it may have changed since
                // construction.
                McUser = ((AppShell)Shell.Current).McUser;

                if(McUser != null)
                {
                    // The event is logged before the copy call, so it counts attempts whatever the
                    // outcome.
                    _firebaseAnalyticsService.LogEvent("copy_cardSet", new Dictionary<string, string>
                    {
                        { "userId", McUser.UserId.ToString() },
                        { "cardSetId", cardSetInfo.CardSetId.ToString() }
                    });
                    // The service reports the result as a bool, and each value gets its own toast.
                    if (await _cardSetService.CopyCardSet(cardSetInfo.CardSetId, McUser.UserId))
                    {
                        _dialogHelper.ShowToast(TranslateExtensions.GetTranslation("CopySuccess"), ToastPosition.Top, AlertType.Success);
                    }
                    else
                    {
                        _dialogHelper.ShowToast(TranslateExtensions.GetTranslation("CopyError"), ToastPosition.Top, AlertType.Error);
                    }
                } else
                {
                    // Confirming signs out the current identity session and goes to the absolute
                    // Login route. Cancelling leaves the page as it is.
                    if(await UserDialogs.Instance.ConfirmAsync(TranslateExtensions.GetTranslation("NotSignInText"), TranslateExtensions.GetTranslation("NotSignIn"), TranslateExtensions.GetTranslation("DialogSignIn"), TranslateExtensions.GetTranslation("ButtonCancel")))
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

        public async Task ExecuteLoadCardSetInfoCommand(CardSetInfo cardSetInfo)
        {
            // The set's id is passed as the CardSetId query parameter of the detail route.
            await Shell.Current.GoToAsync($"CardSet/Public/CardSets/PublicCardSetDetail?CardSetId={cardSetInfo.CardSetId}");
        }
    }
}

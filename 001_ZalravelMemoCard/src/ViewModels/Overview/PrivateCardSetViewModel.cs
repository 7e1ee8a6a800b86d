/*
 * Drives the page that lists a signed-in user's private card sets. It loads folders and card sets
 * through injected services, filters them by the search term and orders them by the stored sort
 * settings, and exposes commands for editing, deleting, learning, syncing and navigation.
 * OnAppearing has to run first: it takes the user and authentication state from the AppShell,
 * loads the app setting and the folder list, and selects the first folder, which
 * LoadCardSetInfoAsync later reads. Every list refresh fetches through LoadCardSetInfoAsync and
 * then rebuilds the bound CardSetInfos collection in AddCardSetsToCardSetInfo. Most commands check
 * and set the shared IsBusy flag so they skip work while another operation is running.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Extensions;
using Zalravel.MemoCard.Helpers;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.ViewModels.Base;
using Newtonsoft.Json;
using Zalravel.MemoCard.Helpers.Resource;

namespace Zalravel.MemoCard.ViewModels.Overview
{
    public class PrivateCardSetViewModel : BaseViewModel
    {
        private readonly IAppSettingService _appSettingService;
        private readonly ICardSetService _cardSetService;
        private readonly IFolderService _folderService;
        private readonly IIdentityService _identityService;
        private readonly ILearnService _learnService;
        private readonly ILogService _logService;
        private readonly ISynchronisationService _syncService;
        private readonly IDialogHelper _dialogHelper;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        /// <summary>
        /// Folder list for the picker; it is replaced as a whole object on each reload, not edited
        /// in place.
        /// </summary>
        private ObservableCollection<CSFolder> _cardSetFolder;
        private CSFolder _selectedFolder;
        /// <summary>
        /// Holds the IsAlphabeticalSort and IsNewestSort flags that LoadCardSetInfoAsync reads, so
        /// it must be loaded before the first list refresh.
        /// </summary>
        private AppSetting _localAppSetting;
        private bool _isSearchActive;
        private string _searchTerm;
        /// <summary>
        /// Bound list of card sets shown on the page; refreshes clear and refill this same
        /// instance, while deletes remove single items from it.
        /// </summary>
        private ObservableCollection<CardSetItem> _cardSetInfos;

        /// <summary>
        /// Taken from the AppShell in OnAppearing and SyncAccountCommandAsync; its CreateCardSet
        /// and UserRole values shape every CardSetItem that is built.
        /// </summary>
        private McUser _mcUser;

        public PrivateCardSetViewModel(ICardSetService cardSetService,
                                       ISynchronisationService syncService,
                                       IIdentityService identityService,
                                       IFolderService folderService,
                                       ILogService logService,
                                       IAppSettingService appSettingService,
                                       ILearnService learnService,
                                       IDialogHelper dialogHelper,
                                       IFirebaseAnalyticsService firebaseAnalyticsService)
        {
            _cardSetService = cardSetService;
            _syncService = syncService;
            _identityService = identityService;
            _folderService = folderService;
            _logService = logService;
            _appSettingService = appSettingService;
            _learnService = learnService;
            _dialogHelper = dialogHelper;
            _firebaseAnalyticsService = firebaseAnalyticsService;

            // Both collections are created here, so Clear and Add calls never meet a null
            // collection even if OnAppearing has not loaded data yet.
            CardSetInfos = new ObservableCollection<CardSetItem>();
            CardSetFolder = new ObservableCollection<CSFolder>();

            IsSearchActive = false;
        }

        public ObservableCollection<CSFolder> CardSetFolder
        {
            get => _cardSetFolder;
            // Every setter here raises the change notification on each assignment, even when the
            // value is unchanged.
            set
            {
                _cardSetFolder = value;
                RaisePropertyChanged(() => CardSetFolder);
            }
        }

        public CSFolder SelectedFolder
        {
            get => _selectedFolder;
            set
            {
                _selectedFolder = value;
                RaisePropertyChanged(() => SelectedFolder);
            }
        }

        public AppSetting LocalAppSetting
        {
            get => _localAppSetting;
            set
            {
                _localAppSetting = value;
                RaisePropertyChanged(() => LocalAppSetting);
            }
        }

        public bool IsSearchActive
        {
            get => _isSearchActive;
            set
            {
                _isSearchActive = value;
                RaisePropertyChanged(() => IsSearchActive);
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

        public ObservableCollection<CardSetItem> CardSetInfos
        {
            get => _cardSetInfos;
            set
            {
                _cardSetInfos = value;
                RaisePropertyChanged(() => CardSetInfos);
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

        /// <summary>
        /// Each command property builds a new command object every time it is read, so no command
        /// state carries over between bindings.
        /// </summary>
        public IAsyncCommand<CardSetItem> ExecuteMenuToggleOnListItem =>
            new AsyncCommand<CardSetItem>(MenuToggleOnListItemAsync);
        public IAsyncCommand<CardSetItem> ExecuteEditCardSet =>
            new AsyncCommand<CardSetItem>(EditCardSetAsync);

        public IAsyncCommand<CardSetItem> ExecuteDeleteCardSet =>
            new AsyncCommand<CardSetItem>(DeleteCardSetAsync);

        public IAsyncCommand ExecuteAddNewCardSet =>
            new AsyncCommand(AddNewCardSetAsync);

        public IAsyncCommand ExecutePublicCardSetPage =>
            new AsyncCommand(PublicCardSetPageAsync);

        public IAsyncCommand ExecuteLoadCardSetInfo =>
            new AsyncCommand(GetCardSetInfoAsync);

        public IAsyncCommand ExecuteSynchronisation =>
            new AsyncCommand(SyncAccountCommandAsync);

        public IAsyncCommand ExecuteAlphabeticalSort =>
            new AsyncCommand(AlphabeticalSortAsync);

        /// <summary>
        /// ActivateSearch only toggles search mode; the list is not reloaded until SearchAsync or
        /// DeactivateSearchAsync runs.
        /// </summary>
        public ICommand ExecuteActivateSearch =>
            new Command(() => ActivateSearch());

        public IAsyncCommand ExecuteNewestSort =>
            new AsyncCommand(NewestSortAsync);

        public IAsyncCommand ExecuteDeactivateSearch =>
            new AsyncCommand(DeactivateSearchAsync);

        public IAsyncCommand ExecuteSearch =>
            new AsyncCommand(SearchAsync);

        public IAsyncCommand<CardSetItem> ExecuteLearnStart =>
            new AsyncCommand<CardSetItem>(StartLearnAsync);

        public IAsyncCommand<CardSetItem> ExecuteContinueLearn =>
            new AsyncCommand<CardSetItem>(ContinueLearnAsync);

        /// <summary>
        /// Runs each time the page appears. It is async void, so errors cannot reach the caller and
        /// are handled in the catch block below.
        /// </summary>
        public async void OnAppearing()
        {
            // When no user is known yet, the screen is logged with an all-empty Guid as the user
            // id.
            _firebaseAnalyticsService.SetCurrentScreen("PrivateCardSetPage", McUser?.UserId.ToString() ?? Guid.Empty.ToString());
            SearchTerm = string.Empty;
            IsSearchActive = false;
            // Clears every Xamarin.Essentials preference stored by the app, not just the values of
            // this page.
            Preferences.Clear();

            try
            {
                // The authentication state and the user are read from the shell before the
                // IsAuthenticatedState check, so that check sees the current values.
                IsAuthenticated = ((AppShell)Shell.Current).IsAuthenticated;
                McUser = ((AppShell)Shell.Current).McUser;
                
                if (!IsAuthenticatedState())
                {
                    // A signed-out user sees an empty list, and nothing else is loaded.
                    CardSetInfos.Clear();
                    return;
                }

                // The shell flag is true when at least one current learn config exists; with an
                // empty result it becomes false.
                var learnConfigs = (await _learnService.GetCurrentLearnConfigs()).ToList();
                ((AppShell)Shell.Current).HasStartedLearning = learnConfigs.Any();

                // This has to complete before GetCardSetInfoAsync, because filtering and sorting
                // read the sort flags from this setting.
                LocalAppSetting = await _appSettingService.GetAppSettingAsync();

                CardSetFolder = await LoadUserFolderAsync();
                // The first folder becomes the default selection. First throws if the service
                // returns no folders, and that exception lands in the catch below.
                SelectedFolder = CardSetFolder!.First();

                await GetCardSetInfoAsync();
            }
            catch (Exception e)
            {
                _logService.LogException($"Could not load privateCardSet (onAppearing) for User {McUser?.UserId}",
                                         e);
                await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"),
                                               TranslateExtensions.GetTranslation("ErrorGeneralMessage"));

                CurrentState = LayoutState.None;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Before the edit page opens, the account is synced so that it shows current data. Without
        /// a connection only a toast is shown.
        /// </summary>
        private async Task EditCardSetAsync(CardSetItem cardSetItem)
        {
            if (IsConnected())
            {
                // The loading dialog stays on screen for the whole using block and is closed when
                // the block exits, including on the early return after navigation.
                using (UserDialogs.Instance.Loading(TranslateExtensions.GetTranslation("LoadingFlashCard")))
                {
                    var syncFailed = await SyncAccountBackGround();
                    // SyncAccountBackGround returns true only when its sync threw an exception. It
                    // also returns false when the user is signed out, offline or missing, so
                    // navigation goes ahead in those cases.
                    if (syncFailed == false)
                    {
                        // The query opens the edit page on the set's details rather than on its
                        // cards, for example TappedCardSetEdit?IsCardPageSelected=false&CardSetId=
                        // followed by the set's Guid.
                        await Shell.Current.GoToAsync($"TappedCardSetEdit?IsCardPageSelected=false&CardSetId={cardSetItem.CardSetId}");
                        return;
                    }

                    await _dialogHelper.ShowGeneralError(TranslateExtensions.GetTranslation("ErrorTitle"),
                                                         TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                }
            }
            else
            {
                _dialogHelper.ShowNoConnectionToast(TranslateExtensions.GetTranslation("ErrorConnectionMessage"));
            }
        }

        private async Task DeleteCardSetAsync(CardSetItem cardSetItem)
        {
            // Nothing happens unless the user confirms. The try block is the only statement
            // controlled by this if.
            if (await UserDialogs.Instance.ConfirmAsync(TranslateExtensions.GetTranslation("CantUndoMessage"),
                                                        TranslateExtensions.GetTranslation("DeleteFlashCardTitle"),
                                                        TranslateExtensions.GetTranslation("ButtonDelete"),
                                                        TranslateExtensions.GetTranslation("ButtonCancel")))
                try
                {
                    if (IsConnected())
                    {
                        // The service receives the current UI language as a two-letter code, such
                        // as "de", and its boolean result decides which toast is shown.
                        if (await _cardSetService.DeleteCardSetAsync(cardSetItem.CardSetId,
                                                                     McUser.UserId,
                                                                     System.Globalization.CultureInfo.CurrentUICulture
                                                                                        .TwoLetterISOLanguageName))
                        {
                            _dialogHelper.ShowToast(TranslateExtensions.GetTranslation("DeleteCardSetSuccessText"),
                                                    ToastPosition.Top, AlertType.Info);

                            // Single throws if the set is missing from the list or appears more
                            // than once. In that case the catch shows the general error even
                            // though the success toast is already visible.
                            var deletedCardSetItem = CardSetInfos.Single(x => x.CardSetId == cardSetItem.CardSetId);

                            CardSetInfos.Remove(deletedCardSetItem);
                        }
                        else
                        {
                            _dialogHelper.ShowToast(TranslateExtensions.GetTranslation("DeleteCardSetErrorText"),
                                                    ToastPosition.Top);
                        }
                    }
                    else
                    {
                        _dialogHelper.ShowNoConnectionToast(TranslateExtensions.GetTranslation("ErrorConnectionMessage"));
                    }
                }
                catch (Exception e)
                {
                    _logService.LogException("Could not delete CardSet from App", e);
                    await _dialogHelper.ShowGeneralError(TranslateExtensions.GetTranslation("ErrorTitle"),
                                                         TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                }
        }

        /// <summary>
        /// Closes the context menus of all other items and toggles the tapped one, so no other
        /// item's menu stays open. The method awaits nothing and finishes synchronously.
        /// </summary>
        private async Task MenuToggleOnListItemAsync(CardSetItem cardSetItemSelected)
        {
            foreach (var cardSetItem in CardSetInfos)
                if (cardSetItem.CardSetId != cardSetItemSelected.CardSetId)
                {
                    cardSetItem.IsContextMenuOpen = false;
                }

            cardSetItemSelected.IsContextMenuOpen = !cardSetItemSelected.IsContextMenuOpen;
        }

        /// <summary>
        /// Loads the folders, passing the translated name for the all-card-sets folder. On failure
        /// it logs and then rethrows with the original stack trace, so callers such as OnAppearing
        /// and SyncAccountCommandAsync handle the error themselves.
        /// </summary>
        private async Task<ObservableCollection<CSFolder>> LoadUserFolderAsync()
        {
            try
            {
                return await _folderService.LoadCardSetFolderAsync(TranslateExtensions.GetTranslation("FolderAllCardSets"),
                                                                   true);
            }
            catch (Exception e)
            {
                _logService.LogException($"Could not load UserFolders for User {McUser.UserId}", e);
                ExceptionDispatchInfo.Capture(e).Throw();
            }

            return new ObservableCollection<CSFolder>();
        }

        /// <summary>
        /// Refreshes the list for the selected folder. When the folder has no card sets locally, it
        /// runs a full awaited account sync, which reloads folders and sets itself.
        /// </summary>
        private async Task GetCardSetInfoAsync()
        {
            try
            {
                IsBusy = true;

                var privateCardSets = await LoadCardSetInfoAsync();

                if (!privateCardSets.Any())
                {
                    // An empty local result may only mean the data has not been synced yet, so the
                    // sync command fetches it and rebuilds the list.
                    await SyncAccountCommandAsync();
                }
                else
                {
                    // This call is not awaited: the background sync runs while the already loaded
                    // local sets are shown, and its result is ignored.
                    SyncAccountBackGround();
                    await AddCardSetsToCardSetInfo(privateCardSets);

                    // The Empty layout state is used only when the rebuilt list ends up with no
                    // items.
                    CurrentState = CardSetInfos.Any() ? LayoutState.None : LayoutState.Empty;
                }
            }
            catch (Exception e)
            {
                _logService.LogException($"Could not load GetCardSetInfoAsync for User {McUser?.UserId}", e);
                await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"),
                                               TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Starts the sending of saved question results and then the account sync. It returns true
        /// only when an exception occurred; a skipped sync returns false.
        /// </summary>
        private async Task<bool> SyncAccountBackGround(Guid? cardSetIdToSync = null)
        {
            if (!IsAuthenticatedState() || !IsConnected() || McUser is null)
            {
                return false;
            }

            try
            {
                // Without a card set id, Guid.Empty is sent and the last argument becomes false.
                // With a real id, for example one passed by a caller, that flag becomes true.
                var cardSetId = cardSetIdToSync ?? Guid.Empty;
                string lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

                var appSetting = await _appSettingService.GetAppSettingAsync();

                // A stored preferred language takes priority over the UI culture: with UI culture
                // "de" and preferred language "en", the sync uses "en".
                if (!string.IsNullOrEmpty(appSetting.PreferredLanguage))
                {
                    lang = appSetting.PreferredLanguage;
                }

                _syncService.StartSendSavedQuestionResult();

                await _syncService.StartAccountSyncAsync(McUser.UserId, lang, cardSetId, cardSetId != Guid.Empty);
                return false;
            }
            catch (Exception e)
            {
                // Sync failures are only logged as warnings here. Callers decide through the
                // returned flag whether to show an error.
                _logService.LogException("Could not sync Account in Backend", e, LogSeverity.Warning);
                return true;
            }
        }

        /// <summary>
        /// A full, awaited sync that ends with the folders and card sets reloaded. The selected
        /// folder is kept when it still exists after the reload.
        /// </summary>
        public async Task SyncAccountCommandAsync()
        {
            if (!IsAuthenticatedState())
            {
                return;
            }

            try
            {
                IsBusy = true;

                if (IsConnected())
                {
                    // The user is read from the shell again, since it may have changed since
                    // OnAppearing.
                    McUser = ((AppShell)Shell.Current).McUser;
                    if (McUser != null)
                    {
                        // The folder id is saved before the reload, because CardSetFolder and
                        // SelectedFolder are replaced by new objects below.
                        var folderId = SelectedFolder.FolderId;

                        CurrentState = LayoutState.Loading;

                        await SyncAccountBackGround();

                        CardSetFolder = await LoadUserFolderAsync();

                        // If the saved folder id still exists after the reload, that folder is
                        // selected again; if the folder is gone, selection falls back to the first
                        // folder, the one OnAppearing also picks.
                        SelectedFolder = CardSetFolder!.FirstOrDefault(x => x.FolderId == folderId) != null
                                             ? CardSetFolder!.Single(x => x.FolderId == folderId)
                                             : CardSetFolder.First();

                        var privateCardSets = await LoadCardSetInfoAsync();

                        await AddCardSetsToCardSetInfo(privateCardSets);

                        CurrentState = CardSetInfos.Any() ? LayoutState.None : LayoutState.Empty;
                    }
                    else
                    {
                        // Without a user record the user is offered a logout. Cancel leaves the
                        // page as it is, and the finally block still clears IsBusy.
                        var logout = await UserDialogs.Instance.ConfirmAsync(TranslateExtensions.GetTranslation("ErrorNoUserFound"),
                                                                             TranslateExtensions.GetTranslation("ErrorTitle"),
                                                                             TranslateExtensions.GetTranslation("Logout"),
                                                                             TranslateExtensions.GetTranslation("ButtonCancel"));

                        if (!logout)
                        {
                            return;
                        }

                        await _identityService.SignOutAsync();
                        // The route starts with "//", so Login becomes the new root of the Shell
                        // navigation stack.
                        await Shell.Current.GoToAsync("//Login");
                    }
                }
                else
                {
                    _dialogHelper.ShowNoConnectionToast(TranslateExtensions.GetTranslation("ErrorConnectionMessage"));

                    // The layout is reset, so a loading state set earlier is not left on screen
                    // when there is no connection.
                    CurrentState = LayoutState.None;
                }
            }
            catch (Exception e)
            {
                var userid = McUser != null ? McUser.UserId.ToString() : "No User found";
                _logService.LogException($"Could not sync Account for User {userid}", e);
                await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"),
                                               TranslateExtensions.GetTranslation("ErrorGeneralMessage"));

                CurrentState = LayoutState.None;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Toggles the newest-first setting, stores it through the app setting service and uses the
        /// returned setting. Search mode is turned off, but the search term stays and still filters
        /// the reload.
        /// </summary>
        private async Task NewestSortAsync()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;

                IsSearchActive = false;

                // The service returns the updated AppSetting, and that result replaces
                // LocalAppSetting so the reload below sees the new flag.
                LocalAppSetting = await _appSettingService.SetNewestSortAsync(!LocalAppSetting.IsNewestSort);

                var privateCardSets = await LoadCardSetInfoAsync();

                CardSetInfos.Clear();

                await AddCardSetsToCardSetInfo(privateCardSets);
            }
            catch (Exception e)
            {
                _logService.LogException($"Newest sort on privateCardSet failed | UserId: {McUser.UserId}", e);
                await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"),
                                               TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Works the same way as NewestSortAsync, but toggles the alphabetical flag. Both flags can
        /// be on at once, and LoadCardSetInfoAsync then applies them one after the other.
        /// </summary>
        private async Task AlphabeticalSortAsync()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;

                IsSearchActive = false;

                LocalAppSetting = await _appSettingService.SetAlphabeticalSortAsync(!LocalAppSetting.IsAlphabeticalSort);

                var privateCardSets = await LoadCardSetInfoAsync();

                CardSetInfos.Clear();

                await AddCardSetsToCardSetInfo(privateCardSets);
            }
            catch (Exception e)
            {
                _logService.LogException($"Alphabetic sort on privateCardSet failed | UserId: {McUser.UserId}", e);
                await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"),
                                               TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Filtering happens inside LoadCardSetInfoAsync using SearchTerm, so this only reloads. It
        /// does nothing unless search mode is on.
        /// </summary>
        private async Task SearchAsync()
        {
            if (IsBusy || !IsSearchActive)
            {
                return;
            }

            try
            {
                IsBusy = true;

                var privateCardSets = await LoadCardSetInfoAsync();

                CardSetInfos.Clear();

                await AddCardSetsToCardSetInfo(privateCardSets);
            }
            catch (Exception e)
            {
                _logService.LogException($"Search on privateCardSet failed | UserId: {McUser.UserId}", e);
                await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"),
                                               TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Runs synchronously, so IsBusy is set and cleared within the same call, and any other
        /// command started later is not held back.
        /// </summary>
        private void ActivateSearch()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;

                IsSearchActive = !IsSearchActive;
            }
            catch (Exception e)
            {
                _logService.LogException($"Could not activate Search | UserId: {McUser.UserId}", e);
                _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"),
                                         TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The term is cleared before the reload, so LoadCardSetInfoAsync applies no filter and the
        /// full folder contents come back.
        /// </summary>
        private async Task DeactivateSearchAsync()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;

                SearchTerm = string.Empty;

                IsSearchActive = false;

                var privateCardSets = await LoadCardSetInfoAsync();

                CardSetInfos.Clear();

                await AddCardSetsToCardSetInfo(privateCardSets);
            }
            catch (Exception e)
            {
                _logService.LogException($"Could not deactivate search | UserId: {McUser.UserId}", e);
                await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"),
                                               TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Fetches the sets of SelectedFolder, then filters and sorts them. It requires
        /// SelectedFolder and LocalAppSetting to be set, which OnAppearing does before the first
        /// call.
        /// </summary>
        private async Task<List<CardSetInfo>> LoadCardSetInfoAsync()
        {
            var cardSetInfos = (await _cardSetService.GetCardSetInfoAsync(SelectedFolder.FolderId,
                                                                          SelectedFolder.AllFlashCards)).ToList();

            // Search ignores case and matches anywhere in the name: the term "Bio" keeps "Biology"
            // and "Microbio Basics" and drops "Chemistry". A term made only of whitespace does not
            // filter anything.
            if (!string.IsNullOrWhiteSpace(SearchTerm))
            {
                cardSetInfos = cardSetInfos.Where(x => x.CardSetName.ToLower().Contains(SearchTerm.ToLower()))
                                           .ToList();
            }

            if (LocalAppSetting.IsAlphabeticalSort)
            {
                // Names are sorted ascending with the default string comparer.
                cardSetInfos = cardSetInfos.OrderBy(x => x.CardSetName).ToList();
            }

            // This sort runs after the alphabetical one and orders by CreateDate alone, so when
            // both flags are on, newest-first decides the order. Among sets with equal dates, the
            // alphabetical order is kept, because OrderBy sorts stably.
            if (LocalAppSetting.IsNewestSort)
            {
                cardSetInfos = cardSetInfos.OrderByDescending(x => x.CreateDate).ToList();
            }

            return cardSetInfos;
        }

        /// <summary>
        /// Rebuilds the bound list one set at a time, in the order given. Each set waits for its
        /// own learn config lookup, so the cost grows with the number of sets.
        /// </summary>
        private async Task AddCardSetsToCardSetInfo(List<CardSetInfo> cardSetInfos)
        {
            CardSetInfos.Clear();

            foreach (var cardSetInfo in cardSetInfos)
            {
                var currentLearnConfig = await _learnService.GetCurrentLearnConfig(cardSetInfo.CardSetId);
                
                // The last argument marks the set as already being learned when a current learn
                // config exists; this decides whether the item offers continuing.
                CardSetInfos.Add(cardSetInfo.ToCardSetItem(McUser.CreateCardSet,
                                                           McUser.UserRole, 
                                                           currentLearnConfig != null));
            }
        }

        /// <summary>
        /// Opens the learn mode selection for a set. Sets with no cards get an alert instead, and
        /// null items or calls made while busy are ignored.
        /// </summary>
        private async Task StartLearnAsync(CardSetItem cardSetItem)
        {
            try
            {
                if (cardSetItem is null || IsBusy)
                {
                    return;
                }

                if (cardSetItem.CardCount == 0)
                {
                    await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("NoCardsToLearn"), 
                                                   TranslateExtensions.GetTranslation("NoCardsToLearnText"), 
                                                   "Ok");
                    return;
                }

                // The event is logged only after the checks pass, so skipped or empty sets are not
                // counted. A missing user is logged as an all-empty Guid.
                _firebaseAnalyticsService.LogEvent("StartLearn", "userId", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

                IsBusy = true;

                // The query passes the set id and its card count by property name, for example
                // SelectLearnModePage?CardSetId= followed by the Guid and &CardCount=12.
                await Shell.Current.GoToAsync($"{nameof(Views.CardSetLearn.SelectLearnModePage)}?{nameof(cardSetItem.CardSetId)}={cardSetItem.CardSetId}" +
                                                $"&{nameof(cardSetItem.CardCount)}={cardSetItem.CardCount}");
            }
            catch (Exception e)
            {
                _logService.LogException($"Could not Start Learn | UserId: {McUser.UserId} | CardSetId : {cardSetItem?.CardSetId}", e);
                await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"),
                                               TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
            }
            finally
            {
                // The finally block also runs on the early returns above, so IsBusy is false
                // whatever path is taken.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Resumes learning: the learn service returns the saved learn settings for the set, a
        /// helper turns them into a page route, and navigation passes the settings along.
        /// </summary>
        private async Task ContinueLearnAsync(CardSetItem cardSetItem)
        {
            try
            {
                // This event is logged before the null and busy checks, so it is recorded even
                // when the call returns early.
                _firebaseAnalyticsService.LogEvent("ContinueLearn", "userId", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

                if (cardSetItem is null || IsBusy)
                {
                    return;
                }

                IsBusy = true;

                var learnSettingInfo = await _learnService.ContinueLearning(cardSetItem.CardSetId);

                // The page comes from ResolveLearningPageHelper, and the same settings object is
                // serialized into the query by GoToLearnPageAsync.
                await GoToLearnPageAsync(ResolveLearningPageHelper.ResolveLearningPage(learnSettingInfo), learnSettingInfo);
            }
            catch (Exception e)
            {
                await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"),
                                                        TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                _logService.LogException($"Could not continue Learn. CardSet: {cardSetItem?.CardSetId}", e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task GoToLearnPageAsync(string page, LearnSettingInfo learnSettingInfo)
        {
            // The settings travel as URL-encoded JSON in the query parameter named
            // "LearnSettingInfo". The receiving page has to deserialize them under that key.
            await Shell.Current.GoToAsync($"{page}?{nameof(LearnSettingInfo)}=" +
                                            $"{HttpUtility.UrlEncode(JsonConvert.SerializeObject(learnSettingInfo))}");
        }

        /// <summary>
        /// A route starting with "//" makes the public card set list the new root, with animation
        /// turned on.
        /// </summary>
        private async Task PublicCardSetPageAsync()
        {
            await Shell.Current.GoToAsync("//CardSet/Public/CardSets", true);
        }

        /// <summary>
        /// Uses the same absolute, animated navigation as PublicCardSetPageAsync, here to the add
        /// card set route.
        /// </summary>
        private async Task AddNewCardSetAsync()
        {
            await Shell.Current.GoToAsync("//CardSet/Edit/Add", true);
        }
    }
}

/*
 * Drives the list of cards in one card set: it loads the cards from the local database, searches
 * them, flips the newest-first order and starts a new card. OnAppearing must run first. It loads
 * the app setting whose IsNewestSort flag every load, search and sort reads, and it fills in
 * CardSetId from Preferences when nothing has set it. PrepareCards replaces the Cards collection,
 * while search and sort refill the existing one in place. A delete message from a card cell
 * reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Controls.Card;
using Zalravel.MemoCard.Controls.Extensions;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using ModifyState = Zalravel.MemoCard.Contracts.Enums.ModifyState;

namespace Zalravel.MemoCard.ViewModels.CardSets
{
    public class EditCardListViewModel : BaseViewModel
    {
        /// <summary>
        /// True when the card set itself has no cards; only PrepareCards sets it, so a search never
        /// changes it.
        /// </summary>
        private bool _hasNoCard;
        /// <summary>
        /// True when a search returned nothing; it drives the NoCardFoundSearch message instead of
        /// HasNoCard.
        /// </summary>
        private bool _foundNoCards;
        private string _searchTerm;
        private string _noCardFoundSearch;
        private ObservableCollection<ViewCardModel> _cards;
        private Guid _cardSetId;
        private McUser _mcUser;
        /// <summary>
        /// Loaded in OnAppearing; its IsNewestSort flag selects the order for loading and
        /// searching, and the sort command flips it.
        /// </summary>
        private AppSetting _localAppSetting;

        private readonly ICardService _cardService;
        private readonly IDialogHelper _dialogHelper;
        private readonly ILogService _logService;
        private readonly IAppSettingService _appSettingService;

        public bool HasNoCard
        {
            get => _hasNoCard;
            set
            {
                _hasNoCard = value;
                RaisePropertyChanged(() => HasNoCard);
            }
        }

        public bool FoundNoCards
        {
            get => _foundNoCards;
            set
            {
                _foundNoCards = value;
                RaisePropertyChanged(() => FoundNoCards);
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

        public string NoCardFoundSearch
        {
            get => _noCardFoundSearch;
            set
            {
                _noCardFoundSearch = value;
                RaisePropertyChanged(() => NoCardFoundSearch);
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

        public Guid CardSetId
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

        public AppSetting LocalAppSetting
        {
            get => _localAppSetting;
            set
            {
                _localAppSetting = value;
                RaisePropertyChanged(() => LocalAppSetting);
            }
        }

        /// <summary>
        /// Each read of these properties builds a new AsyncCommand around the matching method.
        /// </summary>
        public IAsyncCommand ExecuteAddNewCard => new AsyncCommand(AddNewCard);

        public IAsyncCommand ExecuteSearch => new AsyncCommand(SearchCardAsync);

        public IAsyncCommand ExecuteNewestSort => new AsyncCommand(NewestCardSortAsync);

        public EditCardListViewModel(IDialogHelper dialogHelper,
                                     ILogService logService,
                                     ICardService cardService,
                                     IAppSettingService appSettingService)
        {
            _logService     = logService;
            _dialogHelper   = dialogHelper;
            _cardService    = cardService;
            _appSettingService = appSettingService;
            // Requires Shell.Current to be an AppShell when the view model is created.
            McUser = ((AppShell)Shell.Current).McUser;
            // Reloads the list after a card cell reports a delete. The task from PrepareCards is
            // not awaited, and PrepareCards reads the LocalAppSetting and CardSetId that
            // OnAppearing sets.
            MessagingCenter.Subscribe<FlipViewCell>(this, "DeleteCardSuccessed", (sender) =>
            {
                PrepareCards();
            });
        }

        /// <summary>
        /// TappedCardSet loaded
        /// </summary>
        public async Task OnAppearing()
        {
            try
            {
                // The setting is loaded before PrepareCards because PrepareCards reads its
                // IsNewestSort flag.
                LocalAppSetting = await _appSettingService.GetAppSettingAsync();

                // An id set before the page appears wins, and only an empty Guid falls back to the
                // stored preference. Guid.Parse throws on a missing or malformed value, which the
                // catch below reports as a general error.
                if (CardSetId == Guid.Empty)
                    CardSetId = Guid.Parse(Preferences.Get("CardSetId", null));

                await PrepareCards();
            }
            catch (Exception exception)
            {
                _logService.LogException($"EditCardList could not be loaded. | UserId: {McUser.UserId}",
                    exception);
                await _dialogHelper.AlertAsync("ErrorTitle".GetTranslation(),
                    "ErrorGeneralMessage".GetTranslation());
            }
        }

        /// <summary>
        /// Lädt die Karten der Cardset aus der Local Datenbank
        /// </summary>
        private async Task PrepareCards()
        {
            // The service receives the sort flag, so the list arrives already ordered; an empty
            // result still yields a fresh empty collection with HasNoCard true.
            var cards = await _cardService.GetLocalCardsForEdit(CardSetId, LocalAppSetting.IsNewestSort);

            HasNoCard = !cards.Any();
            Cards     = cards.Any() ? cards : new ObservableCollection<ViewCardModel>();
        }

        /// <summary>
        /// Neue Karte erstellen
        /// </summary>
        private async Task AddNewCard()
        {
            ((AppShell)Shell.Current).EditCard = new Card
            {
                CardSetId   = CardSetId,
                ControlType = 1
            }.ToEditCard(new List<CardAnswer>());

            // The draft card, holding this set's id, control type 1 and an empty answer list, is
            // placed on the shell before navigating, since the EditCard route carries no query
            // data.
            await Shell.Current.GoToAsync("EditCard");
        }

        /// <summary>
        /// Suche in seinen eigene Karten
        /// </summary>
        private async Task SearchCardAsync()
        {
            // IsBusy blocks a second search while one is running; the finally block resets it on
            // every path.
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                // With an empty CardSetId the search is skipped silently and the list is left as
                // it was.
                if (CardSetId != Guid.Empty)
                {
                    var cards = await _cardService.SearchAsync(
                                    CardSetId, LocalAppSetting.IsNewestSort, SearchTerm);
                    if (cards.Any())
                    {
                        // Results are copied into the existing Cards collection rather than
                        // replacing it; if Cards is still null because no load has run, the
                        // resulting exception is only logged.
                        Cards.Clear();

                        foreach (var card in cards)
                            Cards.Add(card);

                        FoundNoCards = false;
                    }
                    else
                    {
                        Cards.Clear();
                        // Example: a SearchTerm of verb turns the {0} placeholder into 'verb'
                        // inside the translated message.
                        NoCardFoundSearch = TranslateExtensions.GetTranslation("NoCardFoundSearch").Replace("{0}", "'" + SearchTerm + "'");
                        FoundNoCards = true;
                    }
                }
            }
            catch (Exception exception)
            {
                // Search failures are only logged, unlike sort failures, which also show an alert.
                _logService.LogException($"Could not search for card in editCard for " +
                                         $"user {((AppShell) Shell.Current).McUser.UserId}", exception);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Newest-Sort in meiner CardSet ändern
        /// </summary>
        private async Task NewestCardSortAsync()
        {
            // Shares the IsBusy guard with search, so a sort is ignored while a search runs, and
            // the reverse.
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                List<ViewCardModel> orderedCards;

                // This flips the stored flag and reorders the cards already in memory without
                // reloading them. For example, OrderIndex 3,2,1 become 1,2,3 when the flag was
                // set, and 3,2,1 (newest first) when it was not.
                if (LocalAppSetting.IsNewestSort)
                {
                    orderedCards = Cards.OrderBy(x => x.OrderIndex).ToList();
                    LocalAppSetting.IsNewestSort = false;
                    // The flag is changed in memory before it is persisted; if SetNewestSortAsync
                    // throws, the in-memory flag stays flipped while Cards keeps its old order.
                    await _appSettingService.SetNewestSortAsync(false);
                }
                else
                {
                    orderedCards = Cards.OrderByDescending(x => x.OrderIndex).ToList();
                    LocalAppSetting.IsNewestSort = true;
                    await _appSettingService.SetNewestSortAsync(true);
                }

                // Cards is cleared and refilled rather than reassigned, so the same collection
                // instance stays bound and nothing is reloaded from the database.
                Cards.Clear();

                foreach (var card in orderedCards)
                    Cards.Add(card);
            }
            catch (Exception exception)
            {
                _logService.LogException($"Newest sort on privateCardSet failed | UserId: {McUser.UserId}",
                                         exception);
                await _dialogHelper.AlertAsync("ErrorTitle".GetTranslation(),
                                               "ErrorGeneralMessage".GetTranslation());
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}

// Stands in for the MemoCard service (the remote API that Core's MemoCardHttpClient calls): the
// in-memory accounts, card sets and cards behind its endpoints, and the work each endpoint does.
using Newtonsoft.Json;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Zalravel.MemoCard.Contracts.Models.CardSets;
using Zalravel.MemoCard.Contracts.Models.Category;
using Zalravel.MemoCard.Core.Service;

namespace Zalravel.MemoCard.Server
{
    /// <summary>
    /// One account of the stand-in; the seed file is a JSON array of these.
    /// </summary>
    public class Account
    {
        public McUserAppInfo User { get; set; }
        public string Password { get; set; }
        public bool Activated { get; set; }
        public List<SyncFolder> Folders { get; set; } = new List<SyncFolder>();
        public List<SyncCardSet> CardSets { get; set; } = new List<SyncCardSet>();
    }

    /// <summary>
    /// Holds every account in memory; each method answers one endpoint. All calls take one lock,
    /// so requests are applied one after the other.
    /// </summary>
    public class MemoCardStore
    {
        #region Fields
        private readonly object _sync = new object();
        private readonly List<Account> _accounts = new List<Account>();
        private readonly Dictionary<string, Account> _activationKeys = new Dictionary<string, Account>();
        private readonly Dictionary<Guid, int> _viewCounts = new Dictionary<Guid, int>();
        private readonly Dictionary<Guid, int> _downloadCounts = new Dictionary<Guid, int>();
        private readonly List<QuestionResultInput> _questionResults = new List<QuestionResultInput>();
        private readonly List<MainCategory> _mainCategories = new CategoryService().InitMainCategory();
        private readonly List<SubCategory> _subCategories = new CategoryService().InitSubCategory();
        #endregion

        #region Accounts
        /// <summary>
        /// Takes the accounts of a seed file; ids left empty are given new ones and the category names
        /// follow the category ids.
        /// </summary>
        public void Seed(IEnumerable<Account> accounts)
        {
            lock (_sync)
            {
                foreach (var account in accounts)
                {
                    account.User.UserId = NewIdIfEmpty(account.User.UserId);
                    account.User.UserName ??= account.User.EmailAddress;
                    account.User.TenantName ??= "MemoCard";
                    account.User.ThemeName ??= "memocard";
                    account.Folders ??= new List<SyncFolder>();
                    account.CardSets ??= new List<SyncCardSet>();

                    foreach (var folder in account.Folders)
                        folder.FolderId = NewIdIfEmpty(folder.FolderId);

                    foreach (var cardSet in account.CardSets)
                    {
                        cardSet.CardSetId = NewIdIfEmpty(cardSet.CardSetId);
                        cardSet.MainCategory = MainCategoryName(cardSet.MainCategoryId);
                        cardSet.SubCategory = SubCategoryName(cardSet.SubCategoryId);
                        cardSet.SynchCardDto ??= new List<SyncCard>();
                        foreach (var card in cardSet.SynchCardDto)
                        {
                            card.CardId = NewIdIfEmpty(card.CardId);
                            card.CardSetId = cardSet.CardSetId;
                            card.CardAnswerDto ??= new List<SyncCardAnswer>();
                            foreach (var answer in card.CardAnswerDto)
                            {
                                answer.CardAnswerId = NewIdIfEmpty(answer.CardAnswerId);
                                answer.CardId = card.CardId;
                            }
                        }
                    }

                    _accounts.Add(account);
                }
            }
        }

        public AuthUserPayload Authenticate(AuthUserInput input)
        {
            lock (_sync)
            {
                var account = FindAccount(input.UserName);

                if (account == null || account.Password != input.AuthKey)
                    return new AuthUserPayload { IsAuthenticated = false, UserMessage = "The e-mail address or the password is wrong." };

                if (!account.Activated)
                    return new AuthUserPayload { AccountNotActivated = true, UserMessage = $"The account {account.User.EmailAddress} is not activated yet. Open the link in the activation mail." };

                return new AuthUserPayload { IsAuthenticated = true, McUserAppDto = Copy<McUserAppInfo>(account.User) };
            }
        }

        /// <summary>
        /// Stores a new account that is not activated yet and prints its activation mail.
        /// </summary>
        public CreateUserPayload CreateUser(CreateUserInput input, string activationBaseUrl)
        {
            lock (_sync)
            {
                if (FindAccount(input.EmailAddress) != null)
                    return new CreateUserPayload { Success = false, UserMessage = $"An account for {input.EmailAddress} exists already." };

                var account = new Account
                {
                    Password = input.AuthKey,
                    User = new McUserAppInfo
                    {
                        UserId = Guid.NewGuid(),
                        UserName = input.EmailAddress,
                        EmailAddress = input.EmailAddress,
                        FirstName = input.FirstName,
                        LastName = input.LastName,
                        TenantName = "MemoCard",
                        ThemeName = "memocard",
                        Gender = (Contracts.Enums.GenderType)input.GenderType,
                        GenderTypeId = input.GenderType,
                        SysLang = input.SysLang,
                        CreateCardSet = true,
                        CategorySelection = true
                    }
                };
                _accounts.Add(account);
                SendActivationMail(account, activationBaseUrl);

                return new CreateUserPayload { Success = true, UserMessage = $"An activation mail was sent to {input.EmailAddress}." };
            }
        }

        public ResendActivationMailPayload ResendActivationMail(ResendActivationMailInput input, string activationBaseUrl)
        {
            lock (_sync)
            {
                var account = FindAccount(input.EmailAddress);

                if (account == null)
                    return new ResendActivationMailPayload { ResendSuccess = false, ResendErrorMessage = "No account is registered for {0}." };

                if (account.Activated)
                    return new ResendActivationMailPayload { ResendSuccess = false, ResendErrorMessage = "The account {0} is activated already." };

                SendActivationMail(account, activationBaseUrl);
                return new ResendActivationMailPayload { ResendSuccess = true };
            }
        }

        /// <summary>
        /// The GET behind the link of the activation mail.
        /// </summary>
        public bool Activate(string key)
        {
            lock (_sync)
            {
                if (!_activationKeys.Remove(key, out var account))
                    return false;

                account.Activated = true;
                return true;
            }
        }

        /// <summary>
        /// Sets a new password and prints the mail that tells it.
        /// </summary>
        public ResetPasswordPayload ResetPassword(ResetPasswordInput input)
        {
            lock (_sync)
            {
                var account = FindAccount(input.EmailAddress);

                if (account == null)
                    return new ResetPasswordPayload { ResetSuccess = false, ResetErrorMessage = "No account is registered for {0}." };

                account.Password = Guid.NewGuid().ToString("N").Substring(0, 10);
                Console.WriteLine($"[mail] to {account.User.EmailAddress}: Your new MemoCard password is {account.Password}");
                return new ResetPasswordPayload { ResetSuccess = true };
            }
        }
        #endregion

        #region Sync
        /// <summary>
        /// Applies the dirty levels sent up where they are newer, then returns the whole account.
        /// </summary>
        public SyncAccountPayload Synchronise(SyncAccountInput input)
        {
            lock (_sync)
            {
                var account = FindAccount(input.UserId);

                if (account == null)
                    return new SyncAccountPayload { IsSuccess = false, UserMessage = "Unknown user." };

                foreach (var dirtyCard in input.DirtyCards)
                {
                    var card = FindCard(account, dirtyCard.CardId);
                    if (card != null && dirtyCard.ChangedAt >= card.ChangedAt)
                    {
                        card.CardLevel = dirtyCard.CardLevel;
                        card.ChangedAt = dirtyCard.ChangedAt;
                    }
                }

                foreach (var dirtyCardSet in input.DirtyCardSets)
                {
                    var cardSet = FindCardSet(account, dirtyCardSet.CardSetId);
                    if (cardSet != null && dirtyCardSet.ChangedAt >= cardSet.ChangedAt)
                    {
                        cardSet.CardSetLevel = dirtyCardSet.CardSetLevel;
                        cardSet.ChangedAt = dirtyCardSet.ChangedAt;
                    }
                }

                return new SyncAccountPayload
                {
                    IsSuccess = true,
                    SynchCardSetDto = Copy<List<SyncCardSet>>(account.CardSets),
                    SynchFolderDto = Copy<List<SyncFolder>>(account.Folders),
                    McUserAppDto = Copy<SyncMcUser>(account.User)
                };
            }
        }
        #endregion

        #region Card sets
        public ModifyCardSetPayload AddCardSet(Guid userId, EditCardSet editCardSet)
        {
            lock (_sync)
            {
                var account = FindAccount(userId);

                if (account == null)
                    return new ModifyCardSetPayload { IsSuccess = false };

                var cardSet = new SyncCardSet
                {
                    CardSetId = Guid.NewGuid(),
                    CardSetLevel = 1,
                    CreateDate = DateTime.UtcNow,
                    SynchCardDto = new List<SyncCard>()
                };
                ApplyEditCardSet(cardSet, editCardSet);
                account.CardSets.Add(cardSet);

                return ToModifyCardSetPayload(cardSet, editCardSet);
            }
        }

        public ModifyCardSetPayload UpdateCardSet(Guid userId, EditCardSet editCardSet)
        {
            lock (_sync)
            {
                var cardSet = FindCardSet(FindAccount(userId), editCardSet.CardSetId);

                if (cardSet == null)
                    return new ModifyCardSetPayload { IsSuccess = false };

                ApplyEditCardSet(cardSet, editCardSet);
                return ToModifyCardSetPayload(cardSet, editCardSet);
            }
        }

        public bool DeleteCardSet(Guid userId, Guid cardSetId)
        {
            lock (_sync)
            {
                var account = FindAccount(userId);
                var cardSet = FindCardSet(account, cardSetId);
                return cardSet != null && account.CardSets.Remove(cardSet);
            }
        }

        /// <summary>
        /// Searches the public sets of all users by name and description and returns the page the
        /// filter asks for, with the filter's totals filled in.
        /// </summary>
        public PublicCardSetPayload SearchPublicCardSets(SearchFilterInput filter)
        {
            lock (_sync)
            {
                var found = _accounts.SelectMany(x => x.CardSets)
                    .Where(x => x.IsPublic && (string.IsNullOrWhiteSpace(filter.SearchText)
                                               || Contains(x.CardSetName, filter.SearchText)
                                               || Contains(x.CardSetDesc, filter.SearchText)))
                    .OrderBy(x => x.CardSetName)
                    .ToList();

                var perPage = filter.CardPerPageSelected > 0 ? filter.CardPerPageSelected : 30;
                filter.TotalItemFound = found.Count;
                filter.TotalPageCount = (found.Count + perPage - 1) / perPage;

                return new PublicCardSetPayload
                {
                    SearchFilter = filter,
                    Result = found.Skip((Math.Max(filter.Page, 1) - 1) * perPage).Take(perPage).Select(x => new CardSetInfoPublic
                    {
                        CardSetId = x.CardSetId,
                        CardSetName = x.CardSetName,
                        CardSetDesc = x.CardSetDesc,
                        CardCount = x.SynchCardDto.Count,
                        HasDescription = string.IsNullOrWhiteSpace(x.CardSetDesc) ? 0 : 1,
                        RootCategory = x.MainCategory,
                        ChildCategory = x.SubCategory
                    }).ToList()
                };
            }
        }

        public PublicCardSetDetail GetPublicCardSet(Guid cardSetId)
        {
            lock (_sync)
            {
                var cardSet = FindPublicCardSet(cardSetId);

                if (cardSet == null)
                    return new PublicCardSetDetail { CardSetId = cardSetId, Success = false, Cards = new List<PublicCardDetail>() };

                _viewCounts[cardSetId] = _viewCounts.GetValueOrDefault(cardSetId) + 1;

                return new PublicCardSetDetail
                {
                    CardSetId = cardSet.CardSetId,
                    CardSetName = cardSet.CardSetName,
                    CardSetDesc = cardSet.CardSetDesc,
                    ViewCount = _viewCounts[cardSetId],
                    DownloadCount = _downloadCounts.GetValueOrDefault(cardSetId),
                    Success = true,
                    Cards = cardSet.SynchCardDto.OrderBy(x => x.OrderIndex).Select(card => new PublicCardDetail
                    {
                        CardId = card.CardId,
                        CardSetId = card.CardSetId,
                        FrontText = card.FrontText,
                        BackText = card.BackText,
                        ControlType = card.ControlType,
                        OrderIndex = card.OrderIndex,
                        CardAnswer = card.CardAnswerDto.Select(answer => new Contracts.Models.CardAnswerModel.Payload.PublicCardAnswerDetail
                        {
                            CardAnswerId = answer.CardAnswerId,
                            CardId = answer.CardId,
                            AnswerText = answer.AnswerText,
                            IsCorrect = answer.IsCorrect
                        }).ToList()
                    }).ToList()
                };
            }
        }

        /// <summary>
        /// Gives the user a private copy of a public set, with new ids and the levels reset.
        /// </summary>
        public bool CopyCardSet(CopyCardSetModel input)
        {
            lock (_sync)
            {
                var account = FindAccount(input.UserId);
                var source = FindPublicCardSet(input.CardSetId);

                if (account == null || source == null)
                    return false;

                var copy = Copy<SyncCardSet>(source);
                copy.CardSetId = Guid.NewGuid();
                copy.CardSetFolderId = null;
                copy.IsPublic = false;
                copy.CardSetLevel = 1;
                copy.CardSetRound = 0;
                copy.ChangedAt = Now();
                copy.CreateDate = DateTime.UtcNow;

                foreach (var card in copy.SynchCardDto)
                {
                    card.CardId = Guid.NewGuid();
                    card.CardSetId = copy.CardSetId;
                    card.CardLevel = 1;
                    card.ChangedAt = copy.ChangedAt;
                    foreach (var answer in card.CardAnswerDto)
                    {
                        answer.CardAnswerId = Guid.NewGuid();
                        answer.CardId = card.CardId;
                    }
                }

                account.CardSets.Add(copy);
                _downloadCounts[source.CardSetId] = _downloadCounts.GetValueOrDefault(source.CardSetId) + 1;
                return true;
            }
        }
        #endregion

        #region Cards
        public UpsertCardPayload AddCard(Guid userId, EditCard editCard)
        {
            lock (_sync)
            {
                var cardSet = FindCardSet(FindAccount(userId), editCard.CardSetId);

                if (cardSet == null)
                    return new UpsertCardPayload { IsSuccess = false, Card = editCard };

                var card = new SyncCard
                {
                    CardId = Guid.NewGuid(),
                    CardSetId = cardSet.CardSetId,
                    CardLevel = Math.Max(editCard.CardLevel, 1),
                    CreateDate = DateTime.UtcNow,
                    CardAnswerDto = new List<SyncCardAnswer>()
                };
                ApplyEditCard(card, editCard);
                // A new card goes after the set's others; the app sends none (newest-first sorts by it).
                card.OrderIndex = cardSet.SynchCardDto.Select(x => x.OrderIndex).DefaultIfEmpty().Max() + 1;
                cardSet.SynchCardDto.Add(card);

                return new UpsertCardPayload { IsSuccess = true, Card = ToEditCard(card, editCard.ModifyState) };
            }
        }

        public UpsertCardPayload UpdateCard(Guid userId, EditCard editCard)
        {
            lock (_sync)
            {
                var card = FindCard(FindAccount(userId), editCard.CardId);

                if (card == null)
                    return new UpsertCardPayload { IsSuccess = false, Card = editCard };

                ApplyEditCard(card, editCard);

                return new UpsertCardPayload { IsSuccess = true, Card = ToEditCard(card, editCard.ModifyState) };
            }
        }

        public bool DeleteCard(Guid userId, Guid cardId)
        {
            lock (_sync)
            {
                var cardSet = FindAccount(userId)?.CardSets.FirstOrDefault(x => x.SynchCardDto.Any(card => card.CardId == cardId));
                return cardSet != null && cardSet.SynchCardDto.RemoveAll(x => x.CardId == cardId) > 0;
            }
        }
        #endregion

        #region Learning
        public QuestionResultPayload SaveQuestionResult(QuestionResultInput input)
        {
            lock (_sync)
            {
                if (FindCard(FindAccount(input.UserId), input.CardId) == null)
                    return new QuestionResultPayload { SavedSuccessfully = false };

                _questionResults.Add(input);
                return new QuestionResultPayload { SavedSuccessfully = true };
            }
        }

        /// <summary>
        /// An empty CardId with ApplyToCardSet sets the level of every card of the set.
        /// </summary>
        public UpdateCardLevelPayload UpdateCardLevel(UpdateCardLevelInput input)
        {
            lock (_sync)
            {
                var account = FindAccount(input.UserId);
                var cards = input.ApplyToCardSet && input.CardId == Guid.Empty
                    ? FindCardSet(account, input.CardSetId)?.SynchCardDto
                    : FindCard(account, input.CardId) is SyncCard found ? new List<SyncCard> { found } : null;

                if (cards == null)
                    return new UpdateCardLevelPayload { SavedSuccessfully = false };

                foreach (var card in cards)
                {
                    card.CardLevel = input.CardLevel;
                    card.ChangedAt = input.ChangedAt;
                }

                return new UpdateCardLevelPayload { SavedSuccessfully = true };
            }
        }

        public UpdateCardSetLevelPayload UpdateCardSetLevel(UpdateCardSetLevelInput input)
        {
            lock (_sync)
            {
                var cardSet = FindCardSet(FindAccount(input.UserId), input.CardSetId);

                if (cardSet == null)
                    return new UpdateCardSetLevelPayload { SavedSuccessfully = false };

                cardSet.CardSetLevel = input.CardSetLevel;
                cardSet.ChangedAt = input.ChangedAt;
                return new UpdateCardSetLevelPayload { SavedSuccessfully = true };
            }
        }
        #endregion

        #region Private function
        private void SendActivationMail(Account account, string activationBaseUrl)
        {
            var key = Guid.NewGuid().ToString("N");
            _activationKeys[key] = account;
            Console.WriteLine($"[mail] to {account.User.EmailAddress}: Activate your MemoCard account: {activationBaseUrl}{key}");
        }

        private Account FindAccount(string emailAddress) =>
            _accounts.FirstOrDefault(x => string.Equals(x.User.EmailAddress, emailAddress, StringComparison.OrdinalIgnoreCase));

        private Account FindAccount(Guid userId) => _accounts.FirstOrDefault(x => x.User.UserId == userId);

        private static SyncCardSet FindCardSet(Account account, Guid cardSetId) =>
            account?.CardSets.FirstOrDefault(x => x.CardSetId == cardSetId);

        private static SyncCard FindCard(Account account, Guid cardId) =>
            account?.CardSets.SelectMany(x => x.SynchCardDto).FirstOrDefault(x => x.CardId == cardId);

        private SyncCardSet FindPublicCardSet(Guid cardSetId) =>
            _accounts.SelectMany(x => x.CardSets).FirstOrDefault(x => x.CardSetId == cardSetId && x.IsPublic);

        private void ApplyEditCardSet(SyncCardSet cardSet, EditCardSet editCardSet)
        {
            cardSet.CardSetName = editCardSet.CardSetName;
            cardSet.CardSetDesc = editCardSet.CardSetDesc;
            cardSet.MainCategoryId = editCardSet.MainCategory;
            cardSet.SubCategoryId = editCardSet.SubCategory;
            cardSet.MainCategory = MainCategoryName(editCardSet.MainCategory);
            cardSet.SubCategory = SubCategoryName(editCardSet.SubCategory);
            cardSet.CardSetFolderId = editCardSet.FolderId == Guid.Empty ? (Guid?)null : editCardSet.FolderId;
            cardSet.LanguageId = editCardSet.MainLanguage.GetValueOrDefault();
            cardSet.IsPublic = editCardSet.IsPublic;
            cardSet.ChangedAt = Now();
        }

        /// <summary>
        /// Names come from the app's own category list, looked up by CategoryId.
        /// </summary>
        private string MainCategoryName(int categoryId) => _mainCategories.FirstOrDefault(x => x.CategoryId == categoryId)?.Name;

        private string SubCategoryName(int categoryId) => _subCategories.FirstOrDefault(x => x.CategoryId == categoryId)?.Name;

        /// <summary>
        /// The category shown for a set is its sub category, as the sync gives it.
        /// </summary>
        private static ModifyCardSetPayload ToModifyCardSetPayload(SyncCardSet cardSet, EditCardSet editCardSet) =>
            new ModifyCardSetPayload
            {
                IsSuccess = true,
                CardSetId = cardSet.CardSetId,
                TranslatedCategory = cardSet.SubCategory ?? cardSet.MainCategory,
                CardSetFolderId = editCardSet.FolderId
            };

        /// <summary>
        /// The answers sent become the card's answers; those sent with a known id keep it.
        /// </summary>
        private static void ApplyEditCard(SyncCard card, EditCard editCard)
        {
            card.FrontText = editCard.FrontText;
            card.BackText = editCard.BackText;
            card.ControlType = editCard.ControlType;
            card.Active = editCard.Active;
            card.OrderIndex = editCard.OrderIndex;
            card.ChangedAt = Now();
            card.CardAnswerDto = (editCard.CardAnswer ?? new List<EditCardAnswer>()).Select(answer =>
            {
                var known = card.CardAnswerDto.FirstOrDefault(x => x.CardAnswerId == answer.CardAnswerId);
                return new SyncCardAnswer
                {
                    CardAnswerId = known?.CardAnswerId ?? Guid.NewGuid(),
                    CardId = card.CardId,
                    AnswerText = answer.AnswerText,
                    IsCorrect = answer.IsCorrect,
                    CreateDate = known?.CreateDate ?? DateTime.UtcNow
                };
            }).ToList();
        }

        private static EditCard ToEditCard(SyncCard card, Contracts.Enums.ModifyState modifyState) =>
            new EditCard
            {
                CardId = card.CardId,
                CardSetId = card.CardSetId,
                FrontText = card.FrontText,
                BackText = card.BackText,
                ControlType = card.ControlType,
                Active = card.Active,
                OrderIndex = card.OrderIndex,
                ModifyState = modifyState,
                CardLevel = card.CardLevel,
                ChangedAt = card.ChangedAt,
                CreateDate = card.CreateDate,
                CardAnswer = card.CardAnswerDto.Select(answer => new EditCardAnswer
                {
                    CardAnswerState = modifyState,
                    CardAnswerId = answer.CardAnswerId,
                    CardId = answer.CardId,
                    AnswerText = answer.AnswerText,
                    IsCorrect = answer.IsCorrect
                }).ToList()
            };

        private static bool Contains(string text, string searchText) =>
            text != null && text.Contains(searchText.Trim(), StringComparison.OrdinalIgnoreCase);

        private static Guid NewIdIfEmpty(Guid id) => id == Guid.Empty ? Guid.NewGuid() : id;

        private static int Now() => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        /// <summary>
        /// A deep copy through JSON, so an answer never shares objects with the store; it also maps
        /// between types that hold the same fields (McUserAppInfo and SyncMcUser).
        /// </summary>
        private static T Copy<T>(object value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        #endregion
    }
}

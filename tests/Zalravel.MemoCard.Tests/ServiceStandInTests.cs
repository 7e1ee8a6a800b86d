using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Zalravel.MemoCard.Contracts.Models.CardSets;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Core.LearnMethod;
using Zalravel.MemoCard.Core.LearnMethod.Methods;
using static Zalravel.MemoCard.Tests.ServiceStandInFixture;

namespace Zalravel.MemoCard.Tests
{
    /// <summary>
    /// Each job of Core that calls the MemoCard service, through Core's own services, against the
    /// stand-in.
    /// </summary>
    public class ServiceStandInTests : IClassFixture<ServiceStandInFixture>
    {
        private readonly ServiceStandInFixture _fixture;

        /// <summary>
        /// xUnit builds the fixture once for the class and hands the same instance to each test, so
        /// the server, the database and the container carry state from one test to the next.
        /// </summary>
        public ServiceStandInTests(ServiceStandInFixture fixture)
        {
            _fixture = fixture;
        }

        #region Accounts
        [Fact]
        public async Task Login_StoresTheUserTheServiceAnswers()
        {
            // The payload's McUserAppDto is stored through AddNewUserToApp before
            // GetLoggedInUserAsync reads the user back, and the check on AdaId uses that read.
            var payload = await _fixture.Get<IIdentityService>().AuthenticateAsync("ada@example.org", "secret1", "en");
            await _fixture.Get<IUserService>().AddNewUserToApp(payload.McUserAppDto);

            var user = await _fixture.Get<IIdentityService>().GetLoggedInUserAsync();
            Assert.True(payload.IsAuthenticated);
            Assert.Equal(AdaId, user.UserId);
            Assert.NotNull(user.ThemeName);
        }

        /// <summary>
        /// Both cases must be refused with a message; they differ only in the flag: bob with his
        /// password expects AccountNotActivated true, ada with a wrong password expects it false.
        /// </summary>
        [Theory]
        [InlineData("bob@example.org", "secret2", true)]
        [InlineData("ada@example.org", "wrong", false)]
        public async Task Login_IsRefusedForAnAccountNotActivatedOrAWrongPassword(string emailAddress, string password, bool notActivated)
        {
            var payload = await _fixture.Get<IIdentityService>().AuthenticateAsync(emailAddress, password, "en");

            Assert.False(payload.IsAuthenticated);
            Assert.Equal(notActivated, payload.AccountNotActivated);
            Assert.False(string.IsNullOrEmpty(payload.UserMessage));
        }

        [Fact]
        public async Task Registration_CreatesAnAccountThatWaitsForActivation()
        {
            var identity = _fixture.Get<IIdentityService>();
            // The "N" format gives 32 hex digits without hyphens, so each run registers an address
            // the shared server has not seen.
            var emailAddress = $"{Guid.NewGuid():N}@example.org";

            var created = await identity.CreateUserAsync((int)GenderType.Female, "pw", emailAddress, "Eve", "Example", "en");
            // Logging in right after creation is expected to report AccountNotActivated, which is
            // what shows the account is waiting.
            var login = await identity.AuthenticateAsync(emailAddress, "pw", "en");

            Assert.True(created.Success);
            Assert.True(login.AccountNotActivated);
        }

        [Fact]
        public async Task PasswordReset_ReplacesThePassword()
        {
            var identity = _fixture.Get<IIdentityService>();
            var emailAddress = $"{Guid.NewGuid():N}@example.org";
            await identity.CreateUserAsync((int)GenderType.Male, "old", emailAddress, "Dan", "Example", "en");

            // After the reset the old password is expected to fail with AccountNotActivated false,
            // so the refusal comes from the password and not from activation.
            var reset = await identity.ResetPasswordRequestAsync(emailAddress, "en");
            var login = await identity.AuthenticateAsync(emailAddress, "old", "en");

            Assert.True(reset.ResetSuccess);
            Assert.False(login.AccountNotActivated);
            Assert.False(login.IsAuthenticated);
        }

        [Fact]
        public async Task ResendActivationMail_IsSentForAnAccountNotActivated()
        {
            var payload = await _fixture.Get<IIdentityService>().ResendActivationMailAsync("bob@example.org", "en");

            Assert.True(payload.ResendSuccess);
        }
        #endregion

        #region Sync
        [Fact]
        public async Task Sync_StoresTheWholeAccountLocally()
        {
            // Syncs Ada's account into the local database; the checks below read only local
            // stores, never the server.
            await _fixture.Get<ISynchronisationService>().StartAccountSyncAsync(AdaId, "en", Guid.Empty);

            var cardSet = await _fixture.Get<ICardSetService>().GetLocalCardSetAsync(PublicCardSetId);
            var cards = await _fixture.Get<ICardService>().GetLocalCardsForEdit(PublicCardSetId, false);
            var folders = await _fixture.Get<IMcRepository>().GetAllAsync<CardSetFolder>();
            Assert.Equal(2, cardSet.CardCount);
            Assert.Equal(FolderId, cardSet.CardSetFolderId);
            Assert.Equal("Allgemeinbildung", cardSet.Category);
            // Answer counts are compared in the order GetLocalCardsForEdit returns the cards: the
            // first has no answers, the second has two.
            Assert.Equal(new[] { 0, 2 }, cards.Select(x => x.CardAnswer.Count));
            Assert.Equal("Languages", Assert.Single(folders).Name);
        }
        #endregion

        #region Card sets and cards
        [Fact]
        public async Task CardSet_IsAddedUpdatedAndDeleted()
        {
            var cardSets = _fixture.Get<ICardSetService>();
            var editCardSet = new EditCardSet { CardSetName = "Birds", MainCategory = 28, SubCategory = 30, MainLanguage = 2 };

            var cardSetId = await cardSets.AddNewCardSetAsync(editCardSet, AdaId, "en");
            // The Category text is not set on editCardSet; it is filled when the set is added, and
            // the local copy is checked for it.
            Assert.Equal("Biologie", (await cardSets.GetLocalCardSetAsync(cardSetId.Value)).Category);

            editCardSet.CardSetId = cardSetId.Value;
            editCardSet.CardSetName = "Songbirds";
            editCardSet.FolderId = FolderId;
            Assert.True(await cardSets.UpdateCardSetAsync(editCardSet, AdaId, "en"));
            var updated = await cardSets.GetLocalCardSetAsync(cardSetId.Value);
            Assert.Equal(("Songbirds", FolderId), (updated.CardSetName, updated.CardSetFolderId));

            Assert.True(await cardSets.DeleteCardSetAsync(cardSetId.Value, AdaId, "en"));
            Assert.Null(await cardSets.GetLocalCardSetAsync(cardSetId.Value));
            // Deleting the same id a second time is expected to return false, not true.
            Assert.False(await cardSets.DeleteCardSetAsync(cardSetId.Value, AdaId, "en"));
        }

        [Fact]
        public async Task Card_IsAddedUpdatedAndDeleted()
        {
            // AddNewCardSetAsync returns a nullable id; .Value throws, and so fails the test, if
            // no id came back.
            var cardSetId = await _fixture.Get<ICardSetService>()
                .AddNewCardSetAsync(new EditCardSet { CardSetName = "Rivers", MainCategory = 28, SubCategory = 34 }, AdaId, "en");
            var cards = _fixture.Get<ICardService>();
            var editCard = new EditCard
            {
                CardSetId = cardSetId.Value, FrontText = "Longest river?", ControlType = 2, Active = true, OrderIndex = 1,
                ModifyState = ModifyState.Insert,
                CardAnswer = new List<EditCardAnswer>
                {
                    new EditCardAnswer { AnswerText = "Nile", IsCorrect = true },
                    new EditCardAnswer { AnswerText = "Rhine" }
                }
            };

            Assert.True(await cards.UpsertCardAsync(AdaId, editCard));
            var added = Assert.Single(await cards.GetLocalCardsForEdit(cardSetId.Value, false));
            Assert.Equal(2, added.CardAnswer.Count);

            editCard.CardId = added.CardId;
            editCard.ModifyState = ModifyState.Update;
            editCard.FrontText = "Longest river of Africa?";
            // The update sends only the correct answer with its existing CardAnswerId and CardId,
            // so the wrong answer should be dropped and the kept one should keep its id, as the
            // check below compares.
            editCard.CardAnswer = added.CardAnswer.Where(x => x.IsCorrect)
                .Select(x => new EditCardAnswer { CardAnswerId = x.CardAnswerId, CardId = x.CardId, AnswerText = x.AnswerText, IsCorrect = true }).ToList();
            Assert.True(await cards.UpsertCardAsync(AdaId, editCard));
            var updated = Assert.Single(await cards.GetLocalCardsForEdit(cardSetId.Value, false));
            Assert.Equal("Longest river of Africa?", updated.FrontText);
            Assert.Equal(added.CardAnswer.Single(x => x.IsCorrect).CardAnswerId, Assert.Single(updated.CardAnswer).CardAnswerId);

            Assert.True(await cards.DeleteCardOnServerAsync(added.CardId, AdaId, "en"));
            Assert.False(await cards.DeleteCardOnServerAsync(added.CardId, AdaId, "en"));
        }
        #endregion

        #region Public card sets
        [Fact]
        public async Task PublicCardSets_AreFoundPageByPageAndShownWithTheirCards()
        {
            var cardSets = _fixture.Get<ICardSetService>();

            // With 10 per page, one match is expected on the first page, and the same query with
            // Page = 2 must come back empty.
            var found = Assert.Single(await cardSets.GetPublicCardSetInfoAsync(new SearchFilterInput { SearchText = "capitals", CardPerPageSelected = 10 }));
            var nextPage = await cardSets.GetPublicCardSetInfoAsync(new SearchFilterInput { SearchText = "capitals", CardPerPageSelected = 10, Page = 2 });
            var detail = await cardSets.GetPublicCardSetDetailAsync(new PubilcCardSetDetailInput { CardSetId = found.CardSetId, SysLang = "en" });

            Assert.Equal((PublicCardSetId, 2), (found.CardSetId, found.CardCount));
            Assert.Empty(nextPage);
            Assert.Equal(new[] { 0, 2 }, detail.Cards.Select(x => x.CardAnswer.Count));
        }

        [Fact]
        public async Task CopyCardSet_GivesTheUserAPrivateCopyOnTheNextSync()
        {
            // The copy is made on the server for Cy and reaches the local database only through
            // Cy's sync that follows.
            Assert.True(await _fixture.Get<ICardSetService>().CopyCardSet(PublicCardSetId, CyId));
            await _fixture.Get<ISynchronisationService>().StartAccountSyncAsync(CyId, "en", Guid.Empty);

            var copy = Assert.Single(await _fixture.Get<ICardSetService>().GetCardSetInfoAsync(Guid.Empty, true));
            Assert.Equal(("Capitals of Europe", 2, false), (copy.CardSetName, copy.CardCount, copy.IsPublic));
            // The copy is expected to be private and to have its own id, not the public set's.
            Assert.NotEqual(PublicCardSetId, copy.CardSetId);
        }
        #endregion

        #region Learning
        [Fact]
        public async Task QuestionResult_IsSavedByTheServiceAndNotKeptLocally()
        {
            var learnMethod = (BaseLearnMethod)_fixture.Get<ILearnMethodResolver>().Resolve("Simple");
            // A new LearnRoundId keeps this round's rows apart, so the empty check reads only
            // results this call could have written.
            var learnSettingInfo = new LearnSettingInfo { UserId = AdaId, CardSetId = PublicCardSetId, CardSetLevel = 1, LearnMode = LearnMode.Simple, LearnRoundId = Guid.NewGuid() };

            await learnMethod.SendQuestionResultAsync(learnSettingInfo, true, DateTime.UtcNow, TextCard(1), true);

            Assert.Empty(await _fixture.Get<IMcRepository>().GetAllWhereAsync<QuestionResult>(x => x.LearnRoundId == learnSettingInfo.LearnRoundId));
        }

        [Fact]
        public async Task Levels_OfCardsAndCardSetAreStoredByTheService()
        {
            var sync = _fixture.Get<ISynchronisationService>();
            var learnMethod = _fixture.Get<ILearnMethodResolver>().Resolve("System");
            var learnSettingInfo = new LearnSettingInfo { UserId = AdaId, CardSetId = PublicCardSetId, CardSetLevel = 1, LearnMode = LearnMode.System, LearnRoundId = Guid.NewGuid() };
            // Syncing first stores the seeded set and its cards locally before any answer is
            // processed.
            await sync.StartAccountSyncAsync(AdaId, "en", Guid.Empty);

            await learnMethod.ProcessUserAnswerAsync(learnSettingInfo, TextCard(1), true, DateTime.UtcNow, true);
            // Right after the answer, the local card is expected not to be dirty, and its new
            // level only shows after the next sync (1 to 2).
            Assert.False(_fixture.Get<ICardService>().GetLocal(TextCardId).IsDirty);
            await sync.StartAccountSyncAsync(AdaId, "en", Guid.Empty);
            Assert.Equal(2, _fixture.Get<ICardService>().GetLocal(TextCardId).CardLevel);

            await learnMethod.ProcessSystemLearnRestartAsync(learnSettingInfo, true);
            await learnMethod.ProcessNextLevel(learnSettingInfo, true);
            // After the restart and the level change, no card and not the set may be left dirty;
            // the following sync must show every card back at level 1 and the set at level 2.
            Assert.Empty(await _fixture.Get<IMcRepository>().GetAllWhereAsync<Card>(x => x.IsDirty));
            Assert.False((await _fixture.Get<ICardSetService>().GetLocalCardSetAsync(PublicCardSetId)).IsDirty);
            await sync.StartAccountSyncAsync(AdaId, "en", Guid.Empty);

            var cards = await _fixture.Get<IMcRepository>().GetAllWhereAsync<Card>(x => x.CardSetId == PublicCardSetId);
            Assert.All(cards, card => Assert.Equal(1, card.CardLevel));
            Assert.Equal(2, (await _fixture.Get<ICardSetService>().GetLocalCardSetAsync(PublicCardSetId)).CardSetLevel);
        }

        /// <summary>
        /// Builds the seeded text card as a learning card at the given level.
        /// </summary>
        private static LearningCard TextCard(int cardLevel) =>
            new LearningCard { CardId = TextCardId, CardSetId = PublicCardSetId, ControlType = 1, CardLevel = cardLevel };
        #endregion
    }
}

/*
 * Exercises the data services of a TestHost against its local repository. Card sets, cards,
 * answers and folders are listed, searched and deleted. App and learn settings start at fixed
 * defaults and stay one row each. Account sync sends dirty cards and replaces local data from the
 * reply, saved question results are sent and removed, and the repository keeps the rules its
 * callers rely on. Each fact seeds rows through _host.Repository or AddCardSetAsync and calls
 * services got with _host.Get. Server replies are registered by method name in
 * ServerDouble.Replies before the call, and what was sent is read back from ServerDouble.Calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;

namespace Zalravel.MemoCard.Tests
{
    /// <summary>
    /// Local card sets, cards, folders and settings, and the sync that fills them.
    /// </summary>
    public class LocalDataTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each fact, so every fact works with a fresh
        /// TestHost in this field.
        /// </summary>
        private readonly TestHost _host = new TestHost();

        [Fact]
        public async Task CardSetsCardsAndFolders_AreListedFilteredAndSearched()
        {
            var folder = new CardSetFolder { FolderId = Guid.NewGuid(), Name = "Languages" };
            await _host.Repository.InsertAsync(folder);
            // The folder is stored first, so the two-card set created with its FolderId belongs to
            // a known folder, while the one-card set added next has no folder.
            var (inFolder, cards) = await _host.AddCardSetAsync(2, folder.FolderId);
            var (outside, _) = await _host.AddCardSetAsync(1);
            // A correct answer plus ControlType 2, the type the sync reply also gives its card
            // with answers, makes this card's back text render the answer as checked markup.
            await _host.Repository.InsertAsync(new CardAnswer { CardAnswerId = Guid.NewGuid(), CardId = cards[1].CardId, AnswerText = "Right", IsCorrect = true });
            cards[1].ControlType = 2;
            await _host.Repository.InsertOrReplaceAsync(cards[1]);

            var cardSetService = _host.Get<ICardSetService>();
            // A folder id with false lists only that folder's set; Guid.Empty with true lists
            // every set, here both.
            Assert.Equal(new[] { inFolder.CardSetId }, (await cardSetService.GetCardSetInfoAsync(folder.FolderId, false)).Select(x => x.CardSetId));
            Assert.Equal(2, (await cardSetService.GetCardSetInfoAsync(Guid.Empty, true)).Count());
            Assert.Equal((1, "Set 1"), ((await cardSetService.GetCardSetInfo(outside.CardSetId)).CardCount, (await cardSetService.GetLocalCardSetAsync(outside.CardSetId)).CardSetName));

            var folderService = _host.Get<IFolderService>();
            // The given name labels the all-sets entry, which comes first with AllFlashCards true,
            // ahead of the stored folders.
            var folders = await folderService.LoadCardSetFolderAsync("All", true);
            Assert.Equal(new[] { ("All", true), ("Languages", false) }, folders.Select(x => (x.FolderName, x.AllFlashCards)));
            // A folder id matching no entry falls back to the entry with the given default name.
            Assert.Equal("All", folderService.ResolveFolderOrDefault(folders, "All", Guid.NewGuid()).FolderName);

            var cardService = _host.Get<ICardService>();
            var edit = await cardService.GetLocalCardsForEdit(inFolder.CardSetId, true);
            // Card 1 comes back before card 0, so edit[0] is the card whose back text holds the
            // inserted answer.
            Assert.Equal(new[] { cards[1].CardId, cards[0].CardId }, edit.Select(x => x.CardId));
            Assert.Contains("checked><span style='padding-left:8px;'>Right", edit[0].BackText);
            Assert.Equal(2, await cardService.GetCardCountAsync(inFolder.CardSetId));
            // The lower-case term matches "Front 1", and the match is wrapped in a yellow span in
            // the text's own casing.
            var found = Assert.Single(await cardService.SearchAsync(inFolder.CardSetId, false, "front 1"));
            Assert.Equal("<span style=\"background-color:yellow\">Front 1</span>", found.FrontText);
            // A keyword found in the markup of one before it is marked in the text alone.
            cards[0].FrontText = "Front 1, span";
            await _host.Repository.InsertOrReplaceAsync(cards[0]);
            // The comma splits the term into two keywords, "front 1" and "span", each marked in
            // its own span with ", " left unmarked between them.
            found = Assert.Single(await cardService.SearchAsync(inFolder.CardSetId, false, "front 1, span"));
            Assert.Equal("<span style=\"background-color:yellow\">Front 1</span>, <span style=\"background-color:yellow\">span</span>", found.FrontText);
            Assert.Single(_host.Get<ICardAnswerService>().GetLocalCardAnswer(cards[1].CardId));

            // The second delete of the same id still returns true, so a repeated delete is not
            // reported as a failure.
            Assert.True(await cardService.DeleteCardLocalAsync(cards[0].CardId, Guid.Empty));
            Assert.True(await cardService.DeleteCardLocalAsync(cards[0].CardId, Guid.Empty));
            Assert.Null(cardService.GetLocal(cards[0].CardId));
        }

        [Fact]
        public async Task AppAndLearnSettings_StartWithDefaults_AndKeepOneStoredRow()
        {
            // With no stored row, settings come back with alphabetical sort on, newest sort off
            // and no theme.
            var appSettingService = _host.Get<IAppSettingService>();
            var appSetting = await appSettingService.GetAppSettingAsync();
            Assert.Equal((true, false, null), (appSetting.IsAlphabeticalSort, appSetting.IsNewestSort, appSetting.AppTheme));
            await appSettingService.SetAppTheme("Dark", true);
            // Turning newest sort on also turns alphabetical sort off, as the later check shows,
            // so the two sorts exclude each other.
            await appSettingService.SetNewestSortAsync(true);
            // The row is read again before it is upserted, so the theme and sort just set are kept
            // along with the new language.
            appSetting = await appSettingService.GetAppSettingAsync();
            appSetting.PreferredLanguage = "de";
            await appSettingService.UpsertAppSetting(appSetting);

            appSetting = await appSettingService.GetAppSettingAsync();
            Assert.Equal((false, true, "Dark", true, "de"), (appSetting.IsAlphabeticalSort, appSetting.IsNewestSort, appSetting.AppTheme, appSetting.IsSystemColorTheme, appSetting.PreferredLanguage));
            // Every write above updates the single AppSettings row instead of adding one.
            Assert.Single(await _host.Repository.GetAllAsync<AppSettings>());

            var learnSettingsService = _host.Get<ILearnSettingsService>();
            var learnSetting = await learnSettingsService.GetLearnSettingsAsync();
            Assert.Equal((2, 1, 1, false), (learnSetting.ShuffleMode, learnSetting.ReverseMode, learnSetting.WriteMode, learnSetting.IsVibrationActive));
            // These choices are read back as 1, 3 and 2, with vibration on.
            await learnSettingsService.SetShuffleMode(ShuffleModeType.Original);
            await learnSettingsService.SetReverseMode(ReverseModeType.Shuffle);
            await learnSettingsService.SetWriteMode(WriteModeType.OnlyAccept);
            await learnSettingsService.SetVibrationActive(true);

            learnSetting = await learnSettingsService.GetLearnSettingsAsync();
            Assert.Equal((1, 3, 2, true), (learnSetting.ShuffleMode, learnSetting.ReverseMode, learnSetting.WriteMode, learnSetting.IsVibrationActive));
            // As with the app settings, every setter updates one stored LearnSetting row.
            Assert.Single(await _host.Repository.GetAllAsync<LearnSetting>());
        }

        /// <summary>
        /// A successful reply with one folder, an Admin user, the set "Synced" (level 3, in that
        /// folder, two cards, the one with cardId at level 4 with one answer "Yes") and a set
        /// "Empty" with no folder and no cards. The sync fact reads each of these values back, so
        /// changing one means changing its assertions.
        /// </summary>
        private static SyncAccountPayload SyncReply(Guid userId, Guid cardSetId, Guid folderId, Guid cardId) => new SyncAccountPayload
        {
            IsSuccess = true,
            SynchFolderDto = new List<SyncFolder> { new SyncFolder { FolderId = folderId, Name = "Folder" } },
            McUserAppDto = new SyncMcUser { UserId = userId, TenantName = "MemoCard", UserRole = RoleType.Admin },
            SynchCardSetDto = new List<SyncCardSet>
            {
                new SyncCardSet
                {
                    // SubCategory, not MainCategory, is what the set info reports as Category
                    // after sync.
                    CardSetId = cardSetId, CardSetName = "Synced", CardSetLevel = 3, MainCategory = "Languages", SubCategory = "English",
                    CardSetFolderId = folderId, IsLearnGroupCardSet = true, SynchCardDto = new List<SyncCard>
                    {
                        new SyncCard { CardId = Guid.NewGuid(), CardSetId = cardSetId, ControlType = 1, CardLevel = 2, CardAnswerDto = new List<SyncCardAnswer>() },
                        new SyncCard
                        {
                            CardId = cardId, CardSetId = cardSetId, ControlType = 2, CardLevel = 4,
                            CardAnswerDto = new List<SyncCardAnswer> { new SyncCardAnswer { CardAnswerId = Guid.NewGuid(), CardId = cardId, AnswerText = "Yes", IsCorrect = true } }
                        }
                    }
                },
                new SyncCardSet { CardSetId = Guid.NewGuid(), CardSetName = "Empty", SynchCardDto = new List<SyncCard>() }
            }
        };

        [Fact]
        public async Task Sync_SendsDirtyRows_AndReplacesLocalSetsCardsFoldersAndUser()
        {
            // The old set gets one dirty card, which must be sent, and a TempLearn row, which must
            // go because the reply no longer contains that set.
            var (old, oldCards) = await _host.AddCardSetAsync(1);
            oldCards[0].IsDirty = true;
            await _host.Repository.InsertOrReplaceAsync(oldCards[0]);
            await _host.Repository.InsertAsync(new TempLearn { CardId = oldCards[0].CardId, CardSetId = old.CardSetId });
            var userId = Guid.NewGuid();
            var cardSetId = Guid.NewGuid();
            var folderId = Guid.NewGuid();
            var reply = SyncReply(userId, cardSetId, folderId, Guid.NewGuid());
            _host.ServerDouble.Replies["GetSynchronisedAccountAsync"] = reply;
            // The learn config is saved at level 1 for the set the reply brings at level 3; after
            // sync it is read back at 3.
            await _host.Get<ILearnService>().SaveCurrentLearnConfig(new LearnSettingInfo { CardSetId = cardSetId, CardSetLevel = 1, LearnMode = LearnMode.System });

            var result = await _host.Get<ISynchronisationService>().StartAccountSyncAsync(userId, "en", Guid.Empty);

            // The service returns the reply object itself, not a copy.
            Assert.Same(reply, result);
            var input = (SyncAccountInput)_host.ServerDouble.Calls.Single(x => x.Method == "GetSynchronisedAccountAsync").Input;
            // Only the dirty card is sent, with the user id and the host's device information
            // "Test".
            Assert.Equal((oldCards[0].CardId, userId, "Test"), (input.DirtyCards.Single().CardId, input.UserId, input.DeviceInformation));

            var info = Assert.Single(await _host.Get<ICardSetService>().GetCardSetInfoAsync(folderId, false));
            // CardCount 2 counts both synced cards, and IsLearnGroupCardSet comes back as
            // IsInLearnGroup.
            Assert.Equal((cardSetId, "English", 2, true), (info.CardSetId, info.Category, info.CardCount, info.IsInLearnGroup));
            // A set sent without a folder id is stored with Guid.Empty as its folder.
            Assert.Equal(Guid.Empty, (await _host.Get<ICardSetService>().GetCardSetInfoAsync(Guid.Empty, true)).Single(x => x.CardSetName == "Empty").CardSetFolderId);
            // The local set missing from the reply no longer exists.
            Assert.Null(await _host.Get<ICardSetService>().GetCardSetInfo(old.CardSetId));
            var multipleChoice = reply.SynchCardSetDto[0].SynchCardDto[1];
            Assert.Equal("Yes", _host.Get<ICardAnswerService>().GetLocalCardAnswer(multipleChoice.CardId).Single().AnswerText);
            Assert.Equal(4, _host.Get<ICardService>().GetLocal(multipleChoice.CardId).CardLevel);
            // The synced folder follows the all-sets entry, so it is last.
            Assert.Equal("Folder", (await _host.Get<IFolderService>().LoadCardSetFolderAsync("All")).Last().FolderName);
            var user = await _host.Get<IIdentityService>().GetLoggedInUserAsync();
            // The Admin role is stored for the user as 1.
            Assert.Equal((userId, 1), (user.UserId, user.UserRole));
            // The stored learn config follows the set level from the server; round data of sets
            // gone from the server is dropped.
            Assert.Equal(3, (await _host.Get<ILearnService>().ContinueLearning(cardSetId)).CardSetLevel);
            Assert.DoesNotContain(await _host.Repository.GetAllAsync<TempLearn>(), x => x.CardSetId == old.CardSetId);
        }

        [Fact]
        public async Task Sync_KeepsLocalDataWhenTheServerFails_AndEmptiesItWhenTheServerSendsNoSets()
        {
            var (cardSet, _) = await _host.AddCardSetAsync(1);
            var synchronisationService = _host.Get<ISynchronisationService>();
            // A reply with IsSuccess false leaves local sets in place.
            _host.ServerDouble.Replies["GetSynchronisedAccountAsync"] = new SyncAccountPayload { IsSuccess = false };

            Assert.False((await synchronisationService.StartAccountSyncAsync(Guid.Empty, "en", Guid.Empty)).IsSuccess);
            Assert.NotNull(await _host.Get<ICardSetService>().GetLocalCardSetAsync(cardSet.CardSetId));

            // A successful reply with empty lists clears every set and card, so sync replaces
            // local data rather than merging it.
            _host.ServerDouble.Replies["GetSynchronisedAccountAsync"] = new SyncAccountPayload
            {
                IsSuccess = true, SynchCardSetDto = new List<SyncCardSet>(), SynchFolderDto = new List<SyncFolder>(), McUserAppDto = new SyncMcUser()
            };
            Assert.True((await synchronisationService.StartAccountSyncAsync(Guid.Empty, "en", Guid.Empty)).IsSuccess);
            Assert.Empty(await _host.Repository.GetAllAsync<CardSet>());
            Assert.Empty(await _host.Repository.GetAllAsync<Card>());
        }

        [Fact]
        public async Task SavedQuestionResults_AreSentOnceAndThenRemoved()
        {
            var (cardSet, _) = await _host.AddCardSetAsync(1);
            var info = new LearnSettingInfo { CardSetId = cardSet.CardSetId, CardSetLevel = 1, LearnMode = LearnMode.Simple, UserId = Guid.NewGuid() };
            // Preparing a first start must succeed before a card can be fetched for this set.
            Assert.True(await _host.Get<ILearnService>().PrepareLearn(info, RestartType.FirstStart, false));
            var learnMethod = _host.Get<Core.LearnMethod.ILearnMethodResolver>().Resolve("Simple");
            // A correct answer to the first card leads to a stored QuestionResult row.
            await learnMethod.ProcessUserAnswerAsync(info, await learnMethod.GetCardAsync(cardSet.CardSetId, 1, LearnMode.Simple), true, DateTime.UtcNow, false);
            // Polls until a result row exists, at most 50 rounds of 20 ms, about one second, so
            // the test does not depend on when that row is written.
            for (var i = 0; i < 50 && !(await _host.Repository.GetAllAsync<QuestionResult>()).Any(); i++)
            {
                await Task.Delay(20);
            }

            await _host.Get<ISynchronisationService>().StartSendSavedQuestionResult();

            var sent = (QuestionResultInput)_host.ServerDouble.Calls.Single(x => x.Method == "SendQuestionResult").Input;
            // LearnSystemType carries the learn mode as its int value.
            Assert.Equal((info.UserId, true, (int)LearnMode.Simple, "Test"), (sent.UserId, sent.AnswerCorrect, sent.LearnSystemType, sent.DeviceInformation));
            // Sent results are removed, so the next send does not repeat them.
            Assert.Empty(await _host.Repository.GetAllAsync<QuestionResult>());
        }

        [Fact]
        public async Task Repository_FollowsTheRulesItsCallersRelyOn()
        {
            // Creating the host already creates the database file memocardV2.db3 in its data
            // folder.
            Assert.True(File.Exists(Path.Combine(_host.DataFolder, "memocardV2.db3")));
            var repository = _host.Repository;
            var (cardSet, cards) = await _host.AddCardSetAsync(2);
            var unknownId = Guid.NewGuid();

            // A missing row gives null for a single get and an empty sequence for a list.
            Assert.Null(await repository.GetAsync<Card>(x => x.CardId == unknownId));
            Assert.Empty(await repository.GetAllWhereAsync<Card>(x => x.CardSetId == unknownId));
            // BulkInsertAsync returns the number of inserted rows, two here.
            Assert.Equal(2, await repository.BulkInsertAsync(cards.Select(x => new TempLearn { CardId = x.CardId, CardSetId = cardSet.CardSetId })));
            // Deleting through the Card-typed overload removes the TempLearn row the item is.
            await repository.DeleteOneAsync<Card>(new TempLearn { CardId = cards[0].CardId });
            Assert.Single(await repository.GetAllAsync<TempLearn>());
            // The Card table keeps both cards after that delete.
            Assert.Equal(2, (await repository.GetAllAsync<Card>()).Count());
            // A delete statement that matches nothing still ran, so it reports true.
            Assert.True(await repository.DeleteQueryAsync<Card>($"Delete from Card where CardSetId = '{unknownId}'"));
            // Deleting a set calls DeleteCardSetAsync on the server; with a successful reply its
            // local cards go too.
            _host.ServerDouble.Replies["DeleteCardSetAsync"] = new DeleteCardSetPayload { IsSuccess = true };
            Assert.True(await _host.Get<ICardSetService>().DeleteCardSetAsync(cardSet.CardSetId, Guid.Empty, "en"));
            Assert.Empty(await repository.GetAllAsync<Card>());

            // Adding a user makes IsAuthenticated true; SignOutAsync clears it and also removes
            // the remaining TempLearn row.
            await _host.Get<IUserService>().AddNewUserToApp(new McUserAppInfo { UserId = Guid.NewGuid(), UserRole = RoleType.Admin });
            Assert.True(await _host.Get<IIdentityService>().IsAuthenticated());
            await _host.Get<IIdentityService>().SignOutAsync();
            Assert.False(await _host.Get<IIdentityService>().IsAuthenticated());
            Assert.Empty(await repository.GetAllAsync<TempLearn>());
        }
    }
}

/*
 * Exercises the learn core in process through TestHost, with no app head. A fact adds a card set
 * and builds settings, starts a round with PrepareLearn, then pulls cards with GetCardAsync and
 * answers, skips or checks them. These calls go to the method the resolver returns for the mode's
 * name. Results are read back from the method's progress status, the learn service's stored
 * config, and the host repository's Card, CardSet, TempLearn and QuestionResult rows. ServerDouble
 * stands in for the service: its Replies decide which calls succeed, and its Calls record what was
 * sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Core.LearnMethod;

namespace Zalravel.MemoCard.Tests
{
    /// <summary>
    /// Learning as the learn pages drive it: PrepareLearn, then GetCardAsync and an answer or a skip
    /// per card, offline.
    /// </summary>
    public class LearnTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each fact, so each fact gets its own host and no
        /// stored cards or rounds leak between facts.
        /// </summary>
        private readonly TestHost _host = new TestHost();

        /// <summary>
        /// The fixed original order makes the ids come back in the cards' own order, which the
        /// asserts compare against. A fresh user id and round id are made on every call.
        /// </summary>
        private static LearnSettingInfo Settings(CardSet cardSet, LearnMode learnMode) => new LearnSettingInfo
        {
            CardSetId = cardSet.CardSetId, CardSetLevel = cardSet.CardSetLevel, LearnMode = learnMode,
            UserId = Guid.NewGuid(), LearnRoundId = Guid.NewGuid(), ShuffleMode = (int)ShuffleModeType.Original,
            ReverseMode = (int)ReverseModeType.FirstQuestion, WriteMode = (int)WriteModeType.Disable
        };

        /// <summary>
        /// Answers each card in turn: true = right, false = wrong, null = skipped. Returns the ids
        /// in the order they came.
        /// </summary>
        private async Task<List<Guid>> PlayAsync(LearnSettingInfo info, params bool?[] answers)
        {
            // The resolver is keyed by the enum's name. Resolve("simple") throws in a fact below,
            // so the name must match exactly.
            var learnMethod = _host.Get<ILearnMethodResolver>().Resolve(info.LearnMode.ToString());
            var asked = new List<Guid>();
            foreach (var answer in answers)
            {
                var card = await learnMethod.GetCardAsync(info.CardSetId, info.CardSetLevel, info.LearnMode);
                asked.Add(card.CardId);
                // A null answer counts as a skip, not as a wrong answer.
                if (answer == null)
                {
                    await learnMethod.ProcessUserSkipAsync(card);
                }
                else
                {
                    await learnMethod.ProcessUserAnswerAsync(info, card, answer.Value, DateTime.UtcNow, false);
                }
            }

            // The round must be used up after exactly these answers, so the number of answers has
            // to equal the number of cards the round asks.
            Assert.Null(await learnMethod.GetCardAsync(info.CardSetId, info.CardSetLevel, info.LearnMode));
            return asked;
        }

        [Fact]
        public async Task SimpleRound_CountsRightWrongSkipped_AndRetriesAskOnlyThoseCards()
        {
            var (cardSet, cards) = await _host.AddCardSetAsync(3);
            var info = Settings(cardSet, LearnMode.Simple);
            var learnService = _host.Get<ILearnService>();

            Assert.True(await learnService.PrepareLearn(info, RestartType.Restart, false));
            // Right, wrong, skip, in that order, so cards[1] is the wrong card and cards[2] the
            // skipped one.
            Assert.Equal(cards.Select(x => x.CardId), await PlayAsync(info, true, false, null));

            // One of each outcome, and all three cards count as learned.
            var progress = await _host.Get<ILearnMethodResolver>().Resolve("Simple").LoadProgressStatusAsync(cardSet.CardSetId, 1);
            Assert.Equal((1, 1, 1, 3, "1"), (progress.AnsweredCorrect, progress.AnsweredWrong, progress.Skipped, progress.CardLearned, progress.PercentageOfDone));

            // The result page passes its buttons' numbers: 2 = only skipped, 1 = only wrong.
            Assert.True(await learnService.PrepareLearn(info, (RestartType)2, false));
            // A retry of only the skipped cards asks cards[2] alone, which is answered wrong this
            // time.
            Assert.Equal(new[] { cards[2].CardId }, await PlayAsync(info, false));
            // A retry of only the wrong cards asks cards[2] again, not cards[1]. The wrong cards
            // are taken from the last pass, not from the first.
            Assert.True(await learnService.PrepareLearn(info, (RestartType)1, false));
            Assert.Equal(new[] { cards[2].CardId }, await PlayAsync(info, true));

            // Nothing wrong is left, so a retry of wrong cards has nothing to start.
            Assert.False(await learnService.PrepareLearn(info, RestartType.WrongOnly, false));
        }

        [Fact]
        public async Task SystemMode_RaisesTheSetLevel_AndAWrongAnswerDropsACardToLevelOne()
        {
            var (cardSet, cards) = await _host.AddCardSetAsync(3);
            var info = Settings(cardSet, LearnMode.System);
            var learnMethod = _host.Get<ILearnMethodResolver>().Resolve("System");
            Assert.True(await _host.Get<ILearnService>().PrepareLearn(info, RestartType.System, false));

            // Two right answers lift cards[0] and cards[1] to level 2 and leave cards[2] at level
            // 1.
            await PlayAsyncUntil(learnMethod, info, true, true);
            // Two of three cards at level 2 (66 %) pass the 65 % needed at set level 1.
            Assert.Equal(LearnProcessStatusType.NewLearnPart, await learnMethod.CheckLearnProcessStatus(info));
            // The raised level comes back in the returned settings and is written to the stored
            // set. The set stays dirty because nothing reaches a service here.
            info = await learnMethod.ProcessNextLevel(info, false);
            Assert.Equal(2, info.CardSetLevel);
            var storedSet = await _host.Repository.GetAsync<CardSet>(x => x.CardSetId == cardSet.CardSetId);
            Assert.Equal((2, true), (storedSet.CardSetLevel, storedSet.IsDirty));

            // At level 2 the level with most open cards comes first: a level 2 card.
            var card = await learnMethod.GetCardAsync(info.CardSetId, info.CardSetLevel, info.LearnMode);
            // Two open level 2 cards outnumber the one level 1 card.
            Assert.Equal(2, card.CardLevel);
            await learnMethod.ProcessUserAnswerAsync(info, card, false, DateTime.UtcNow, false);
            var storedCard = await _host.Repository.GetAsync<Card>(x => x.CardId == card.CardId);
            // A wrong answer drops the card from level 2 straight to level 1 and marks it dirty.
            Assert.Equal((1, true), (storedCard.CardLevel, storedCard.IsDirty));

            var levels = (await learnMethod.LoadProgressStatusAsync(info.CardSetId, info.CardSetLevel)).SystemProgressStatus;
            // Two cards are now at level 1 and one at level 2.
            Assert.Equal((2, 1, true, false), (levels.Level1, levels.Level2, levels.IsLevel2Done, levels.IsLevel3Done));
            // At set level 2 no card stands above level 2, so the set falls back to a new round.
            Assert.Equal(LearnProcessStatusType.NewRound, await learnMethod.CheckLearnProcessStatus(info));

            // The restart returns the set to level 1 and every card to level 1, while the stored
            // learn config stays in place.
            info = await learnMethod.ProcessSystemLearnRestartAsync(info, false);
            Assert.Equal(1, info.CardSetLevel);
            Assert.All(await _host.Repository.GetAllWhereAsync<Card>(x => x.CardSetId == cardSet.CardSetId), x => Assert.Equal(1, x.CardLevel));
            Assert.NotNull(await _host.Get<ILearnService>().GetCurrentLearnConfig(cardSet.CardSetId));
        }

        [Fact]
        public async Task SystemStatus_MovesOnAtEachSetLevelsShare_AndFinishesWhenEveryCardIsAtLevelFive()
        {
            // Ten cards let each share be counted in whole cards: 7 cards is 70 %.
            var (cardSet, cards) = await _host.AddCardSetAsync(10);
            var info = Settings(cardSet, LearnMode.System);
            var learnMethod = _host.Get<ILearnMethodResolver>().Resolve("System");

            // The first `count` cards at `cardLevel`, the others at level 1.
            async Task<LearnProcessStatusType> StatusAsync(int setLevel, int count, int cardLevel)
            {
                // Every card is rewritten before each check, so no levels carry over from the
                // previous call. The counts below hold when OrderIndex numbers the cards from 1.
                foreach (var card in cards)
                {
                    card.CardLevel = card.OrderIndex <= count ? cardLevel : 1;
                    await _host.Repository.InsertOrReplaceAsync(card);
                }

                // The status is read against the set level held in info, not the stored set, so
                // only info needs changing.
                info.CardSetLevel = setLevel;
                return await learnMethod.CheckLearnProcessStatus(info);
            }

            // 65 % above level 1, 70 % above level 2, 80 % above level 3, 90 % at level 5.
            Assert.Equal(LearnProcessStatusType.NewRound, await StatusAsync(1, 6, 5));
            // 7 of 10 cards at level 2 is 70 %, enough above set level 1. The line before shows
            // that 6 cards even at level 5 are too few.
            Assert.Equal(LearnProcessStatusType.NewLearnPart, await StatusAsync(1, 7, 2));
            // All ten cards at level 2 put none above set level 2.
            Assert.Equal(LearnProcessStatusType.NewRound, await StatusAsync(2, 10, 2));
            // 7 cards at level 3 reach the 70 % needed above set level 2.
            Assert.Equal(LearnProcessStatusType.NewLearnPart, await StatusAsync(2, 7, 3));
            // 7 cards at level 4 fall short of the 80 % needed above set level 3.
            Assert.Equal(LearnProcessStatusType.NewRound, await StatusAsync(3, 7, 4));
            // 8 cards at level 5 reach 80 %.
            Assert.Equal(LearnProcessStatusType.NewLearnPart, await StatusAsync(3, 8, 5));
            // At set level 4, 9 of 10 cards at level 5 give a new learn part, and all ten give
            // None.
            Assert.Equal(LearnProcessStatusType.NewLearnPart, await StatusAsync(4, 9, 5));
            Assert.Equal(LearnProcessStatusType.None, await StatusAsync(4, 10, 5));
            // At set level 5, nine cards are not enough. Only all ten at level 5 finish the set.
            Assert.Equal(LearnProcessStatusType.NewRound, await StatusAsync(5, 9, 5));
            Assert.Equal(LearnProcessStatusType.None, await StatusAsync(5, 10, 5));

            // A set without cards has no share to reach.
            var (empty, _) = await _host.AddCardSetAsync(0);
            Assert.Equal(LearnProcessStatusType.NewRound, await learnMethod.CheckLearnProcessStatus(Settings(empty, LearnMode.System)));
        }

        [Fact]
        public async Task SystemRound_RunsWhileCardsUpToTheSetLevelAreOpen_ThenANewRoundAsksThoseAgain()
        {
            var (cardSet, cards) = await _host.AddCardSetAsync(2);
            var info = Settings(cardSet, LearnMode.System);
            // Kept so the fact can tell whether a new round got a new id.
            var firstRound = info.LearnRoundId;
            var learnMethod = _host.Get<ILearnMethodResolver>().Resolve("System");
            Assert.True(await _host.Get<ILearnService>().PrepareLearn(info, RestartType.System, false));

            // One right answer lifts cards[0] to level 2. cards[1] is still open at set level 1,
            // so ProcessNewRound keeps the same round id.
            await PlayAsyncUntil(learnMethod, info, true);
            info = await learnMethod.ProcessNewRound(info);
            Assert.Equal(firstRound, info.LearnRoundId);

            // cards[1] is answered wrong and nothing is left open, so this ProcessNewRound starts
            // a new round.
            await PlayAsyncUntil(learnMethod, info, false);
            info = await learnMethod.ProcessNewRound(info);

            // The new round id is stored in the saved config's strategy, and every TempLearn entry
            // is open again.
            Assert.NotEqual(firstRound, info.LearnRoundId);
            Assert.Contains(info.LearnRoundId.ToString(), (await _host.Get<ILearnService>().GetCurrentLearnConfig(cardSet.CardSetId)).SerializedLearnStrategy);
            Assert.All(await _host.Repository.GetAllAsync<TempLearn>(), x => Assert.False(x.Asked));
            // The first card, now at level 2, waits for the set's next level.
            Assert.Equal(cards[1].CardId, (await learnMethod.GetCardAsync(cardSet.CardSetId, 1, LearnMode.System)).CardId);
            await PlayAsyncUntil(learnMethod, info, true);
            // With cards[1] answered, no card up to set level 1 is left open in this round.
            Assert.Null(await learnMethod.GetCardAsync(cardSet.CardSetId, 1, LearnMode.System));
        }

        [Fact]
        public async Task SystemAnswer_RefusedByTheService_MarksTheCardDirty_AndKeepsTheResultForTheSync()
        {
            var (cardSet, cards) = await _host.AddCardSetAsync(2);
            var info = Settings(cardSet, LearnMode.System);
            var learnMethod = _host.Get<ILearnMethodResolver>().Resolve("System");
            Assert.True(await _host.Get<ILearnService>().PrepareLearn(info, RestartType.System, false));
            // While a method has a reply in Replies, the double answers that call as saved.
            _host.ServerDouble.Replies["UpdateCardLevel"] = new UpdateCardLevelPayload { SavedSuccessfully = true };
            _host.ServerDouble.Replies["SendQuestionResult"] = new QuestionResultPayload { SavedSuccessfully = true };

            var card = await learnMethod.GetCardAsync(cardSet.CardSetId, 1, LearnMode.System);
            // The last argument is true here, unlike in the other facts, and the Calls asserted
            // below show that the service is then called.
            await learnMethod.ProcessUserAnswerAsync(info, card, true, DateTime.UtcNow, true);
            // The service refuses from here on.
            _host.ServerDouble.Replies.Clear();
            card = await learnMethod.GetCardAsync(cardSet.CardSetId, 1, LearnMode.System);
            await learnMethod.ProcessUserAnswerAsync(info, card, true, DateTime.UtcNow, true);

            var sent = _host.ServerDouble.Calls.Where(x => x.Method == "UpdateCardLevel").Select(x => (UpdateCardLevelInput)x.Input);
            // Both answers are sent with level 2, including the refused one.
            Assert.Equal(new[] { (cards[0].CardId, 2), (cards[1].CardId, 2) }, sent.Select(x => (x.CardId, x.CardLevel)));
            var stored = await _host.Repository.GetAllAsync<Card>();
            // Only the refused level marks its card dirty, and it keeps the raised level locally.
            Assert.Equal(new[] { (2, false), (2, true) }, stored.OrderBy(x => x.OrderIndex).Select(x => (x.CardLevel, x.IsDirty)));
            // The result is sent on after the answer returns.
            for (var i = 0; i < 50 && !(await _host.Repository.GetAllAsync<QuestionResult>()).Any(); i++)
                await Task.Delay(20);
            // The polling above waits up to 50 tries of 20 ms. Only cards[1]'s result, sent after
            // Replies was cleared, is kept locally. cards[0]'s result was accepted by the service.
            Assert.Equal(new[] { cards[1].CardId }, (await _host.Repository.GetAllAsync<QuestionResult>()).Select(x => x.CardId));
        }

        /// <summary>
        /// Unlike PlayAsync, this does not require the round to be used up after the answers.
        /// </summary>
        private static async Task PlayAsyncUntil(Contracts.Strategy.ILearnMethod learnMethod, LearnSettingInfo info, params bool[] answers)
        {
            foreach (var answer in answers)
            {
                var card = await learnMethod.GetCardAsync(info.CardSetId, info.CardSetLevel, info.LearnMode);
                await learnMethod.ProcessUserAnswerAsync(info, card, answer, DateTime.UtcNow, false);
            }
        }

        [Fact]
        public async Task StoredLearnConfig_ContinuesWhereTheRoundStopped()
        {
            var (cardSet, cards) = await _host.AddCardSetAsync(3);
            var info = Settings(cardSet, LearnMode.Exam);
            info.ShuffleMode = (int)ShuffleModeType.Shuffle;
            var learnService = _host.Get<ILearnService>();
            Assert.True(await learnService.PrepareLearn(info, RestartType.FirstStart, false));
            var learnMethod = _host.Get<ILearnMethodResolver>().Resolve("Exam");
            var first = await learnMethod.GetCardAsync(info.CardSetId, 1, LearnMode.Exam);
            await learnMethod.ProcessUserAnswerAsync(info, first, false, DateTime.UtcNow, false);
            // Saving twice for the same set still leaves a single stored config.
            await learnService.SaveCurrentLearnConfig(info);
            await learnService.SaveCurrentLearnConfig(info);

            Assert.Single(await learnService.GetCurrentLearnConfigs());
            var continued = await learnService.ContinueLearning(cardSet.CardSetId);

            // Continue restores the mode, the round id and the shuffle mode stored at the start.
            Assert.Equal((LearnMode.Exam, info.LearnRoundId, 2), (continued.LearnMode, continued.LearnRoundId, continued.ShuffleMode));
            var progress = await learnMethod.LoadProgressStatusAsync(cardSet.CardSetId, 1);
            // One wrong answer out of three cards leaves two cards to learn.
            Assert.Equal((1, 2, 3), (progress.AnsweredWrong, progress.CardToLearn, progress.TotalCardCount));
            // The resumed round does not ask the card that was already answered again.
            Assert.NotEqual(first.CardId, (await learnMethod.GetCardAsync(info.CardSetId, 1, LearnMode.Exam)).CardId);
            // A set with no stored config gives null.
            Assert.Null(await learnService.ContinueLearning(Guid.NewGuid()));
        }

        [Fact]
        public async Task PrepareLearn_StartsEachModeByName_AndRejectsAModeWithoutMethod()
        {
            var (cardSet, _) = await _host.AddCardSetAsync(1);
            var learnService = _host.Get<ILearnService>();
            foreach (var mode in new[] { LearnMode.Simple, LearnMode.Exam, LearnMode.System })
            {
                // Simple, Exam and System each resolve to a method and start.
                Assert.True(await learnService.PrepareLearn(Settings(cardSet, mode), RestartType.FirstStart, false));
            }

            // Custom has no method, so PrepareLearn throws.
            await Assert.ThrowsAsync<Exception>(() => learnService.PrepareLearn(Settings(cardSet, LearnMode.Custom), RestartType.FirstStart, false));
            Assert.Throws<Exception>(() => _host.Get<ILearnMethodResolver>().Resolve("simple"));
            // The end button's number (3) starts nothing.
            Assert.False(await learnService.PrepareLearn(Settings(cardSet, LearnMode.Simple), (RestartType)3, false));
        }

        [Fact]
        public async Task GetCard_DropsRoundEntriesOfDeletedCards()
        {
            var (cardSet, cards) = await _host.AddCardSetAsync(2);
            var info = Settings(cardSet, LearnMode.Simple);
            Assert.True(await _host.Get<ILearnService>().PrepareLearn(info, RestartType.FirstStart, false));
            // The card is deleted after PrepareLearn, so its round entry still exists.
            await _host.Repository.DeleteOneAsync(cards[0]);

            var card = await _host.Get<ILearnMethodResolver>().Resolve("Simple").GetCardAsync(cardSet.CardSetId, 1, LearnMode.Simple);

            // GetCardAsync passes over the deleted card's entry and removes it, leaving one
            // TempLearn row.
            Assert.Equal(cards[1].CardId, card.CardId);
            Assert.Single(await _host.Repository.GetAllAsync<TempLearn>());
        }

        [Fact]
        public async Task CheckAnswer_MarksPickedWrongOptionsAndAllCorrectOnes()
        {
            var (cardSet, cards) = await _host.AddCardSetAsync(1);
            var answers = new[] { true, false, false }.Select((isCorrect, i) => new CardAnswer
                { CardAnswerId = Guid.NewGuid(), CardId = cards[0].CardId, AnswerText = "A" + i, IsCorrect = isCorrect }).ToList();
            // ControlType 2 makes the card's answers the choices, so its three answers are loaded
            // with it.
            cards[0].ControlType = 2;
            await _host.Repository.InsertOrReplaceAsync(cards[0]);
            await _host.Repository.BulkInsertAsync(answers);
            var info = Settings(cardSet, LearnMode.Simple);
            Assert.True(await _host.Get<ILearnService>().PrepareLearn(info, RestartType.FirstStart, false));
            var learnMethod = _host.Get<ILearnMethodResolver>().Resolve("Simple");
            var card = await learnMethod.GetCardAsync(cardSet.CardSetId, 1, LearnMode.Simple);
            Assert.Equal(3, card.LearningCardAnswer.Count);
            // Only A1, a wrong option, is ticked.
            var boxes = answers.Select(x => new BindableCheckBoxModel { CardAnswerId = x.CardAnswerId, IsEnabled = true, IsChecked = x.AnswerText == "A1" }).ToList();

            var result = await learnMethod.ProcessCheckAnswerAsync(info, DateTime.UtcNow, false, card, boxes);

            Assert.False(result.IsCorrect);
            // A0 is marked correct though it was not ticked. A1 is marked wrong because it was
            // picked. A2, unpicked and wrong, is marked neither.
            Assert.Equal(new[] { (true, false), (false, true), (false, false) }, result.CheckBoxList.Select(x => (x.IsCorrect, x.IsWrong)));
            Assert.All(result.CheckBoxList, x => Assert.False(x.IsEnabled));
            // Picking a wrong option counts the card as answered wrong in the progress.
            Assert.Equal(1, (await learnMethod.LoadProgressStatusAsync(cardSet.CardSetId, 1)).AnsweredWrong);
        }
    }
}

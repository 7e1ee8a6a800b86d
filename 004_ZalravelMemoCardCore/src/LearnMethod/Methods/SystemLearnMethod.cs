/*
 * Runs the "System" learn strategy for a card set. Each card has a level that rises by one on a
 * correct answer, up to 5, and drops to 1 on a wrong one; the set has its own level that bounds
 * which cards count toward finishing a round. Answer handlers write the new card level to the
 * TempLearn row, then the local Card row, then the server. A server write that fails or happens
 * offline sets IsDirty and a fresh ChangedAt on the local Card or CardSet instead.
 * CheckLearnProcessStatus judges from Card levels when the set may move up, and ProcessNextLevel,
 * ProcessNewRound and ProcessSystemLearnRestartAsync then change the set level, the round id or
 * the Asked flags.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Contracts.HttpClient;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Strategy;
using Zalravel.MemoCard.Core.Extensions;
using Zalravel.MemoCard.Core.Helper;

namespace Zalravel.MemoCard.Core.LearnMethod.Methods
{
    /// <summary>
    /// Implements ILearnMethod on top of BaseLearnMethod, which gets the same four dependencies;
    /// UpdateTempLearnAsync, CheckAnswer and SendQuestionResultAsync are called here but defined in
    /// that base.
    /// </summary>
    public class SystemLearnMethod : BaseLearnMethod, ILearnMethod
    {
        /// <summary>
        /// Kept here as well as passed to the base constructor, so the private helpers below can
        /// use these dependencies directly.
        /// </summary>
        private readonly IMcRepository _repository;
        private readonly ILogService _logService;
        private readonly IMemoCardHttpClient _httpClient;
        /// <summary>
        /// Copied into every server update request as DeviceInformation.
        /// </summary>
        private readonly string _deviceInformation;
        public string Name { get; }

        /// <summary>
        /// Copied into Name by the constructor.
        /// </summary>
        public static readonly string LearnStrategyName = "System";

        public SystemLearnMethod(IMcRepository repository, ILogService logService, string deviceInformation, IMemoCardHttpClient httpClient) :
            base(repository, logService, deviceInformation, httpClient)
        {
            Name = LearnStrategyName;
            _repository = repository;
            _logService = logService;
            _httpClient = httpClient;
            _deviceInformation = deviceInformation;
        }

        /// <summary>
        /// Builds per-level counts from the set's TempLearn rows. The done flags come only from the
        /// passed cardSetLevel, not from the counts.
        /// </summary>
        public async Task<ProgressStatus> LoadProgressStatusAsync(Guid cardSetId, int cardSetLevel)
        {
            var allLearns = (await _repository.GetAllWhereAsync<TempLearn>(x => x.CardSetId == cardSetId)).ToList();

            // Each LevelNPercentage multiplies by 100 and divides by 100 again, so the string
            // holds a fraction from 0 to 1: 3 of 12 rows at level 2 gives 3 / 12.0 = 0.25, written
            // "0.25". With no rows the division is 0 / 0.0, which yields NaN. IsLevelNDone is true
            // when cardSetLevel is at least N, e.g. set level 3 marks levels 1 to 3 done.
            return new ProgressStatus
            {
                SystemProgressStatus = new SystemProgressStatus
                {
                    Level1 = allLearns.Count(x => x.CardLevel == 1),
                    Level1Percentage = (allLearns.Count(x => x.CardLevel == 1) / (double) allLearns.Count * 100 / 100)
                .ToString(CultureInfo.InvariantCulture),
                    IsLevel1Done = cardSetLevel >= 1,

                    Level2 = allLearns.Count(x => x.CardLevel == 2),
                    Level2Percentage = (allLearns.Count(x => x.CardLevel == 2) / (double) allLearns.Count * 100 / 100)
                .ToString(CultureInfo.InvariantCulture),
                    IsLevel2Done = cardSetLevel >= 2,

                    Level3 = allLearns.Count(x => x.CardLevel == 3),
                    Level3Percentage = (allLearns.Count(x => x.CardLevel == 3) / (double) allLearns.Count * 100 / 100)
                .ToString(CultureInfo.InvariantCulture),
                    IsLevel3Done = cardSetLevel >= 3,

                    Level4 = allLearns.Count(x => x.CardLevel == 4),
                    Level4Percentage = (allLearns.Count(x => x.CardLevel == 4) / (double) allLearns.Count * 100 / 100)
                .ToString(CultureInfo.InvariantCulture),
                    IsLevel4Done = cardSetLevel >= 4,

                    Level5 = allLearns.Count(x => x.CardLevel == 5),
                    Level5Percentage = (allLearns.Count(x => x.CardLevel == 5) / (double) allLearns.Count * 100 / 100)
                .ToString(CultureInfo.InvariantCulture),
                    IsLevel5Done = cardSetLevel >= 5,
                }
            };
        }

        /// <summary>
        /// A skip passes null as the answer result and the card's unchanged level, so only the
        /// TempLearn row is touched; the local Card and the server are not updated.
        /// </summary>
        public async Task ProcessUserSkipAsync(LearningCard learningCard)
        {
            await UpdateTempLearnAsync(learningCard.CardId, null, learningCard.CardLevel);
        }

        /// <summary>
        /// Applies a self-graded answer: computes the new card level, stores it in three places,
        /// then reports the result with its start time. The level is written back onto the passed
        /// learningCard, so the caller sees the change.
        /// </summary>
        public async Task ProcessUserAnswerAsync(LearnSettingInfo learnSettingInfo, LearningCard learningCard, bool answerResult, DateTime startTime, bool isConnected)
        {
            try
            {
                if (answerResult)
                {
                    // Level 5 is the top; a correct answer on a level 5 card keeps it there.
                    learningCard.CardLevel = Math.Min(learningCard.CardLevel + 1, 5);
                }
                else
                {
                    // Any wrong answer resets the card to level 1, e.g. 4 goes to 1, not to 3.
                    learningCard.CardLevel = 1;
                }

                // The TempLearn row is written first, then the local Card, then the server. An
                // unsuccessful or offline server write does not throw here; it flags the local
                // card dirty instead.
                await UpdateTempLearnAsync(learningCard.CardId, answerResult, learningCard.CardLevel);
                await UpdateLocalCardAsync(learningCard.CardId, learningCard.CardLevel);
                await UpdateServerCardLevelAsync(learningCard.CardSetId, learningCard.CardId, learnSettingInfo.UserId,
                    learningCard.CardLevel, learningCard.ControlType, false, isConnected);
                // This call has no await, so the method returns without waiting for the result
                // report.
                SendQuestionResultAsync(learnSettingInfo, answerResult, startTime, learningCard, isConnected);
            }
            catch (Exception exception)
            {
                // The message carries card, learn mode and user before the rethrow. Level writes
                // that finished before the failure are not undone.
                _logService.LogException(
                    $"Could not ProcessUserAnswerAsync vor cardId: {learningCard.CardId} | LearnMode: {learnSettingInfo.LearnMode} | UserId: {learnSettingInfo.UserId}",
                    exception, LogSeverity.Error);
                throw;
            }
        }

        /// <summary>
        /// Same flow as ProcessUserAnswerAsync, but the verdict comes from comparing the card with
        /// the ticked checkboxes rather than from the user.
        /// </summary>
        public async Task<CheckBoxResult> ProcessCheckAnswerAsync(LearnSettingInfo learnSettingInfo, DateTime startTime, bool isConnected,
            LearningCard learningCard, List<BindableCheckBoxModel> checkBoxList)
        {
            try
            {
                // CheckAnswer sets answeredCorrect from the card and the checkbox list; the level
                // rule that follows is the same one: plus one up to 5, or back to 1.
                CheckAnswer(learningCard, checkBoxList, out var answeredCorrect);
                if (answeredCorrect)
                {
                    learningCard.CardLevel = Math.Min(learningCard.CardLevel + 1, 5);
                }
                else
                {
                    learningCard.CardLevel = 1;
                }

                await UpdateTempLearnAsync(learningCard.CardId, answeredCorrect, learningCard.CardLevel);
                await UpdateLocalCardAsync(learningCard.CardId, learningCard.CardLevel);
                await UpdateServerCardLevelAsync(learningCard.CardSetId, learningCard.CardId, learnSettingInfo.UserId,
                    learningCard.CardLevel, learningCard.ControlType, false, isConnected);
                SendQuestionResultAsync(learnSettingInfo, answeredCorrect, startTime, learningCard, isConnected);

                // Returns the same list instance that was passed in, along with the verdict.
                return new CheckBoxResult
                {
                    CheckBoxList = checkBoxList,
                    IsCorrect = answeredCorrect
                };
            }
            catch (Exception exception)
            {
                _logService.LogException(
                    $"Could not ProcessCheckAnswerAsync vor cardId: {learningCard.CardId} | LearnMode: {learnSettingInfo.LearnMode} | UserId: {learnSettingInfo.UserId}",
                    exception, LogSeverity.Error);
                throw;
            }
        }

        /// <summary>
        /// Restarts the whole set at level 1, locally and then on the server or as dirty rows, and
        /// returns the same settings object with CardSetLevel changed.
        /// </summary>
        public async Task<LearnSettingInfo> ProcessSystemLearnRestartAsync(LearnSettingInfo learnSettingInfo, bool isConnected)
        {
            try
            {
                // The level is set before the config is saved, so the stored CurrentLearnConfig
                // already carries level 1.
                learnSettingInfo.CardSetLevel = 1;
                // Resets the local CardSet and every Card of the set to level 1 before any server
                // call.
                await ResetCardSetAsync(learnSettingInfo.CardSetId);
                // SaveCurrentLearnConfig logs and swallows its own errors, so a failed config
                // write does not stop the server updates below.
                await SaveCurrentLearnConfig(learnSettingInfo);

                if (isConnected)
                {
                    await UpdateServerCardSetLevelAsync(learnSettingInfo.UserId, learnSettingInfo.CardSetId, learnSettingInfo.CardSetLevel,
                        isConnected);
                    // CardId is Guid.Empty and ApplyToCardSet is true, with level 1 and control
                    // type 0; if the result reports failure, the helper flags every card of the
                    // set dirty rather than one card.
                    await UpdateServerCardLevelAsync(learnSettingInfo.CardSetId, Guid.Empty, learnSettingInfo.UserId, 1, 0, true, isConnected);
                }
                else
                {
                    // Offline, the reset above exists only locally, so the set and all its cards
                    // are flagged dirty.
                    await MarkCardSetAsDirtyAsync(learnSettingInfo.CardSetId);
                    await MarkAllCardsInCardSetDirty(learnSettingInfo.CardSetId);
                }
            }
            catch (Exception exception)
            {
                _logService.LogException(
                    $"Could not ProcessSystemLearnRestartAsync vor cardSetId: {learnSettingInfo.CardSetId} | LearnMode: {learnSettingInfo.LearnMode} | UserId: {learnSettingInfo.UserId}",
                    exception, LogSeverity.Error);
                // On any failure the set and all its cards are flagged dirty, even if some server
                // updates already went through; then the exception is rethrown.
                await MarkCardSetAsDirtyAsync(learnSettingInfo.CardSetId);
                await MarkAllCardsInCardSetDirty(learnSettingInfo.CardSetId);
                throw;
            }

            return learnSettingInfo;
        }

        /// <summary>
        /// Replaces the set's CurrentLearnConfig rows with one row built from the settings: it
        /// deletes every existing row for the set, then inserts. Unlike UpsertLearnConfig, errors
        /// are logged and not rethrown.
        /// </summary>
        private async Task SaveCurrentLearnConfig(LearnSettingInfo learnSettingInfo)
        {
            try
            {
                var existingConfig =
                    (await _repository.GetAllWhereAsync<CurrentLearnConfig>(x => x.CardSetId == learnSettingInfo.CardSetId)).ToList();
                if (existingConfig.Any())
                {
                    foreach (var learnConfig in existingConfig)
                    {
                        await _repository.DeleteOneAsync<CurrentLearnConfig>(learnConfig);
                    }
                }

                await _repository.InsertAsync<CurrentLearnConfig>(learnSettingInfo.ToCurrentLearnConfig());
            }
            catch (Exception exception)
            {
                _logService.LogException("Could not save currentLearnConfig", exception, LogSeverity.Error);
            }
        }

        /// <summary>
        /// Starts a new round only when the current one is used up; otherwise it returns the
        /// settings untouched.
        /// </summary>
        public async Task<LearnSettingInfo> ProcessNewRound(LearnSettingInfo learnSettingInfo)
        {
            // The round stays open while some TempLearn row of the set is unasked and has
            // CardLevel at most CardSetLevel. For example, at set level 2 an unasked level 3 card
            // does not keep it open.
            var learns = (await _repository.GetAllWhereAsync<TempLearn>(
                x => x.CardSetId == learnSettingInfo.CardSetId && x.Asked == false && x.CardLevel <= learnSettingInfo.CardSetLevel)).ToList();
            if (learns.Any())
            {
                return learnSettingInfo;
            }

            // The fresh round id is assigned before the config write, so the stored config carries
            // it.
            learnSettingInfo.LearnRoundId = Guid.NewGuid();
            await UpsertLearnConfig(learnSettingInfo);

            // Every row of the set gets Asked = false, including cards above the set level.
            var allLearns = (await _repository.GetAllWhereAsync<TempLearn>(x => x.CardSetId == learnSettingInfo.CardSetId)).ToList();
            foreach (var learn in allLearns)
            {
                learn.Asked = false;
                await _repository.InsertOrReplaceAsync<TempLearn>(learn);
            }

            return learnSettingInfo;
        }

        /// <summary>
        /// Moves the set up one level. There is no upper bound check here; callers are expected to
        /// use CheckLearnProcessStatus first.
        /// </summary>
        public async Task<LearnSettingInfo> ProcessNextLevel(LearnSettingInfo learnSettingInfo, bool isConnected)
        {
            learnSettingInfo.CardSetLevel++;
            // The server write comes first. If it fails or the device is offline, the set is
            // flagged dirty, and the local level is still written on the next line.
            await UpdateServerCardSetLevelAsync(learnSettingInfo.UserId, learnSettingInfo.CardSetId,
                learnSettingInfo.CardSetLevel, isConnected);
            await UpdateLocalCardSetLevelAsync(learnSettingInfo.CardSetId, learnSettingInfo.CardSetLevel);

            // Clears Asked on every TempLearn row so the new level starts with a full round.
            var learns = (await _repository.GetAllWhereAsync<TempLearn>(x => x.CardSetId == learnSettingInfo.CardSetId)).ToList();
            foreach (var learn in learns)
            {
                learn.Asked = false;
                await _repository.InsertOrReplaceAsync<TempLearn>(learn);
            }

            // The config is written last, so it holds the incremented level. Errors from
            // UpsertLearnConfig propagate to the caller.
            await UpsertLearnConfig(learnSettingInfo);

            return learnSettingInfo;
        }

        /// <summary>
        /// Decides from the set's current level and the share of cards above it whether to
        /// continue, move up or finish.
        /// </summary>
        public async Task<LearnProcessStatusType> CheckLearnProcessStatus(LearnSettingInfo learnSettingInfo)
        {
            // Progress here is read from Card rows, not TempLearn rows as in
            // LoadProgressStatusAsync, so the two methods can report different numbers for the
            // same set. An empty set has no share to reach and continues.
            var allLearns = (await _repository.GetAllWhereAsync<Card>(x => x.CardSetId == learnSettingInfo.CardSetId)).ToList();
            if (!allLearns.Any()) return LearnProcessStatusType.Continue;

            // Integer math truncates each share separately. With 3 cards at levels 2, 3 and 4 each
            // share is 33, so their sum is 99, not 100.
            var level2Percentage = (allLearns.Count(x => x.CardLevel == 2) * 100) / allLearns.Count;
            var level3Percentage = (allLearns.Count(x => x.CardLevel == 3) * 100) / allLearns.Count;
            var level4Percentage = (allLearns.Count(x => x.CardLevel == 4) * 100) / allLearns.Count;
            var level5Percentage = (allLearns.Count(x => x.CardLevel == 5) * 100) / allLearns.Count;

            // For set levels 1 to 4, the share of cards above that level must reach 65, 70, 80 or
            // 90. For example, 20 cards at set level 1 with 13 above level 1 give 65, so the
            // result is NextLevelReady.
            switch (learnSettingInfo.CardSetLevel)
            {
                case 1:
                    return (level2Percentage + level3Percentage + level4Percentage + level5Percentage) >= 65
                        ? LearnProcessStatusType.NextLevelReady
                        : LearnProcessStatusType.Continue;
                case 2:
                    return (level3Percentage + level4Percentage + level5Percentage) >= 70
                        ? LearnProcessStatusType.NextLevelReady
                        : LearnProcessStatusType.Continue;
                case 3:
                    return (level4Percentage + level5Percentage) >= 80
                        ? LearnProcessStatusType.NextLevelReady
                        : LearnProcessStatusType.Continue;
                case 4:
                    // A share of 100 is reached only when every card is at level 5, since count *
                    // 100 / total reaches 100 only when count equals total. In that case set level
                    // 4 reports Finished at once.
                    return level5Percentage >= 90
                        ? level5Percentage == 100 ? LearnProcessStatusType.Finished : LearnProcessStatusType.NextLevelReady
                        : LearnProcessStatusType.Continue;
                case 5:
                    return level5Percentage == 100 ? LearnProcessStatusType.Finished : LearnProcessStatusType.Continue;
                // Set levels 0 or above 5 always continue.
                default:
                    return LearnProcessStatusType.Continue;
            }
        }

        /// <summary>
        /// Same delete-then-insert as SaveCurrentLearnConfig, leaving one config row for the set,
        /// but exceptions reach the caller.
        /// </summary>
        private async Task UpsertLearnConfig(LearnSettingInfo learnSettingInfo)
        {
            var existingConfig =
                (await _repository.GetAllWhereAsync<CurrentLearnConfig>(x => x.CardSetId == learnSettingInfo.CardSetId)).ToList();
            if (existingConfig.Any())
            {
                foreach (var learnConfig in existingConfig)
                {
                    await _repository.DeleteOneAsync<CurrentLearnConfig>(learnConfig);
                }
            }

            await _repository.InsertAsync<CurrentLearnConfig>(learnSettingInfo.ToCurrentLearnConfig());
        }

        /// <summary>
        /// Puts the CardSet and every Card of the set at level 1 with a new ChangedAt, without
        /// touching IsDirty; the restart caller sets that when offline or on failure. If the
        /// CardSet is missing, the cards are still reset.
        /// </summary>
        private async Task ResetCardSetAsync(Guid cardSetId)
        {
            var cardset = await _repository.GetAsync<CardSet>(x => x.CardSetId == cardSetId);
            if (cardset != null)
            {
                cardset.CardSetLevel = 1;
                cardset.ChangedAt = UnixTimeConverter.ConvertDateToUnixTimestamp(DateTime.Now);
                await _repository.InsertOrReplaceAsync<CardSet>(cardset);
            }

            var cards = await _repository.GetAllWhereAsync<Card>(x => x.CardSetId == cardSetId);
            foreach (var card in cards)
            {
                card.CardLevel = 1;
                card.ChangedAt = UnixTimeConverter.ConvertDateToUnixTimestamp(DateTime.Now);
                await _repository.InsertOrReplaceAsync<Card>(card);
            }
        }

        /// <summary>
        /// Writes only the level. ChangedAt and IsDirty stay as they were, and an unknown cardId
        /// does nothing.
        /// </summary>
        private async Task UpdateLocalCardAsync(Guid cardId, int cardLevel)
        {
            var card = await _repository.GetAsync<Card>(x => x.CardId == cardId);
            if (card != null)
            {
                card.CardLevel = cardLevel;
                await _repository.InsertOrReplaceAsync<Card>(card);
            }
        }

        /// <summary>
        /// Writes only the set level, like UpdateLocalCardAsync; a missing set does nothing.
        /// </summary>
        private async Task UpdateLocalCardSetLevelAsync(Guid cardSetId, int cardSetLevel)
        {
            var cardSet = await _repository.GetAsync<CardSet>(x => x.CardSetId == cardSetId);
            if (cardSet != null)
            {
                cardSet.CardSetLevel = cardSetLevel;
                await _repository.InsertOrReplaceAsync<CardSet>(cardSet);
            }
        }

        /// <summary>
        /// Public entry used by ProcessNextLevel and the restart. When connected it sends the level
        /// with the current Unix time; offline, it only flags the local set dirty.
        /// </summary>
        public async Task UpdateServerCardSetLevelAsync(Guid userId, Guid cardSetId, int cardSetLevel, bool isConnected)
        {
            if (isConnected)
            {
                var result = await _httpClient.UpdateCardSetLevel(new UpdateCardSetLevelInput
                {
                    DeviceInformation = _deviceInformation,
                    UserId = userId,
                    CardSetId = cardSetId,
                    CardSetLevel = cardSetLevel,
                    ChangedAt = UnixTimeConverter.ConvertDateToUnixTimestamp(DateTime.Now)
                });
                // Only a result reporting failure flags the set dirty. The exception is logged
                // only when the result carries one.
                if (result.SavedSuccessfully == false)
                {
                    await MarkCardSetAsDirtyAsync(cardSetId);
                    if (result.Exception != null)
                    {
                        _logService.LogException("Could not Update set card level", result.Exception, LogSeverity.Error);
                    }
                }
            }
            else
            {
                await MarkCardSetAsDirtyAsync(cardSetId);
            }
        }

        /// <summary>
        /// Sends one card's level, or with applyToCardSet the whole set's, and flags the matching
        /// local rows dirty on failure or when offline.
        /// </summary>
        private async Task UpdateServerCardLevelAsync(Guid cardSetId, Guid cardId, Guid userId, int cardLevel, int controlType,
            bool applyToCardSet, bool isConnected)
        {
            if (isConnected)
            {
                var result = await _httpClient.UpdateCardLevel(new UpdateCardLevelInput
                {
                    DeviceInformation = _deviceInformation,
                    UserId = userId,
                    CardSetId = cardSetId,
                    CardId = cardId,
                    CardLevel = cardLevel,
                    ControlType = controlType,
                    ChangedAt = UnixTimeConverter.ConvertDateToUnixTimestamp(DateTime.Now),
                    ApplyToCardSet = applyToCardSet
                });

                if (result.SavedSuccessfully == false)
                {
                    // The flag choice mirrors applyToCardSet: every card of the set, or just
                    // cardId.
                    if (applyToCardSet)
                    {
                        await MarkAllCardsInCardSetDirty(cardSetId);
                    }
                    else
                    {
                        await MarkCardAsDirtyAsync(cardId);
                    }

                    if (result.Exception != null)
                    {
                        _logService.LogException("Could not Update card level", result.Exception, LogSeverity.Error);
                    }
                }
            }
            else
            {
                // Offline follows the same choice without any request being sent.
                if (applyToCardSet)
                {
                    await MarkAllCardsInCardSetDirty(cardSetId);
                }
                else
                {
                    await MarkCardAsDirtyAsync(cardId);
                }
            }
        }

        /// <summary>
        /// Loads every Card of the set and saves each one with IsDirty = true and a fresh
        /// ChangedAt. An empty set writes nothing.
        /// </summary>
        private async Task MarkAllCardsInCardSetDirty(Guid cardSetId)
        {
            var allCards = (await _repository.GetAllWhereAsync<Card>(x => x.CardSetId == cardSetId)).ToList();
            foreach (var card in allCards)
            {
                card.IsDirty = true;
                card.ChangedAt = UnixTimeConverter.ConvertDateToUnixTimestamp(DateTime.Now);
                await _repository.InsertOrReplaceAsync<Card>(card);
            }
        }

        /// <summary>
        /// Flags one card dirty with a fresh ChangedAt; an unknown cardId is skipped.
        /// </summary>
        private async Task MarkCardAsDirtyAsync(Guid cardId)
        {
            var card = await _repository.GetAsync<Card>(x => x.CardId == cardId);
            if (card != null)
            {
                card.IsDirty = true;
                card.ChangedAt = UnixTimeConverter.ConvertDateToUnixTimestamp(DateTime.Now);
                await _repository.InsertOrReplaceAsync<Card>(card);
            }
        }

        /// <summary>
        /// Flags the set dirty with a fresh ChangedAt; a missing set is skipped.
        /// </summary>
        private async Task MarkCardSetAsDirtyAsync(Guid cardSetId)
        {
            var cardSet = await _repository.GetAsync<CardSet>(x => x.CardSetId == cardSetId);
            if (cardSet != null)
            {
                cardSet.IsDirty = true;
                cardSet.ChangedAt = UnixTimeConverter.ConvertDateToUnixTimestamp(DateTime.Now);
                await _repository.InsertOrReplaceAsync<CardSet>(cardSet);
            }
        }
    }
}

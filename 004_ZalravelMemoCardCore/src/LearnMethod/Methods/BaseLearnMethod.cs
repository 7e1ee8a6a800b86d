/*
 * Runs a learning session for one card set by copying its cards into the TempLearn table, serving
 * the unasked entries one at a time, and recording each answer both there and as a question
 * result. A session starts through StartLearnAsync, which fills TempLearn fresh, rebuilds it while
 * keeping earlier progress, or refills it with only the incorrect or unanswered entries.
 * GetCardAsync then picks the next unasked entry, and the answer paths (ProcessUserAnswerAsync,
 * ProcessCheckAnswerAsync, ProcessUserSkipAsync) mark it as asked through UpdateTempLearnAsync.
 * LoadProgressStatusAsync counts the same rows, so every method shares the TempLearn rows of the
 * card set as state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Contracts.HttpClient;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Core.Extensions;
using Zalravel.MemoCard.Core.Helper;

namespace Zalravel.MemoCard.Core.LearnMethod.Methods
{
    /// <summary>
    /// Holds the learning flow without levels; the round and level methods near the end only hand
    /// back their input or report Finished.
    /// </summary>
    public class BaseLearnMethod
    {
        /// <summary>
        /// All TempLearn, Card, CardAnswer and QuestionResult reads and writes go through this
        /// repository.
        /// </summary>
        private readonly IMcRepository _repository;
        private readonly ILogService _logService;
        /// <summary>
        /// Copied into every QuestionResultInput built by CreateQuestionResultInput.
        /// </summary>
        private readonly string _deviceInformation;
        /// <summary>
        /// Used only by SendQuestionResultAsync, and only when the caller reports a connection.
        /// </summary>
        private readonly IMemoCardHttpClient _httpClient;

        /// <summary>
        /// Protected, so only derived classes can create an instance.
        /// </summary>
        protected BaseLearnMethod(IMcRepository repository, ILogService logService, string deviceInformation,
            IMemoCardHttpClient httpClient)
        {
            _repository = repository;
            _logService = logService;
            _deviceInformation = deviceInformation;
            _httpClient = httpClient;
        }

        /// <summary>
        ///     Ruft den String vom Html ohne head ab.
        /// </summary>
        private const string HtmlOuterPrefix = "<html style='height: 100%;display: table;margin: auto;'><body style='background-color: white; min-height: 98%;display: table-cell;vertical-align: middle;font-size: 150.5%;'>{htmlInnerText}</body></html>";

        /// <summary>
        /// Returns false when the TempLearn rows could not be prepared, or when restartType is none
        /// of the three handled values.
        /// </summary>
        public async Task<bool> StartLearnAsync(LearnSettingInfo learnSettingInfo, RestartType restartType,
            bool continuousLearning)
        {
            var result = false;
            switch (restartType)
            {
                case RestartType.FirstStart:
                    // Continuous learning keeps the earlier Asked and IsCorrect values, but the
                    // System mode always starts from an empty table.
                    if (continuousLearning && learnSettingInfo.LearnMode != LearnMode.System)
                    {
                        result = await ProcessContinuousLearnAsync(learnSettingInfo);
                    }
                    else
                    {
                        // The old rows must be gone before ProcessStartLearnAsync inserts new
                        // ones; if the delete fails, result stays false and nothing is inserted.
                        if (!await DeleteCardsFromTempLearnAsync(learnSettingInfo.CardSetId))
                        {
                            break;
                        }

                        result = await ProcessStartLearnAsync(learnSettingInfo);
                    }

                    break;
                case RestartType.RetryIncorrect:
                case RestartType.RetryUnanswered:
                    // The casts assume ShuffleMode holds ShuffleModeType values.
                    result = await ProcessRestartAsync(learnSettingInfo.CardSetId, (ShuffleModeType) learnSettingInfo.ShuffleMode, restartType);
                    break;
                default:
                    _logService.LogMessage($"Could not start Learn for UserId: {learnSettingInfo.UserId}", $"CardSetId: {learnSettingInfo.CardSetId} | RestartType: {restartType}",
                        $"ShuffleMode: {learnSettingInfo.ShuffleMode} | ReverseMode: {learnSettingInfo.ReverseMode} | WriteMode: {learnSettingInfo.WriteMode}",
                        LogSeverity.Error);
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Adds the incorrect or unanswered cards to the TempLearn table again for retry learning.
        /// </summary>
        /// <param name="cardSetId">The id of the card set.</param>
        /// <param name="shuffleMode"></param>
        /// <param name="restartType"></param>
        private async Task<bool> ProcessRestartAsync(Guid cardSetId, ShuffleModeType shuffleMode, RestartType restartType)
        {
            try
            {
                // RetryIncorrect takes entries answered wrong (IsCorrect false); RetryUnanswered
                // takes entries with IsCorrect null, which covers both skipped and never asked
                // entries.
                var cards = restartType == RestartType.RetryIncorrect
                    ? await _repository.GetAllWhereAsync<TempLearn>(x => x.CardSetId == cardSetId && x.IsCorrect == false)
                    : await _repository.GetAllWhereAsync<TempLearn>(x => x.CardSetId == cardSetId && x.IsCorrect == null);

                // Materialised once so that the flag changes below and the later insert work on
                // the same objects.
                var listOfItems = cards as List<TempLearn> ?? cards.ToList();

                foreach (var item in listOfItems)
                {
                    // Reset so that GetCardAsync serves these entries again and
                    // LoadProgressStatusAsync counts them as still to learn.
                    item.Asked = false;
                    item.IsCorrect = null;
                }

                // Deletes every TempLearn row of the set, including the rows just read, so from
                // here on the in-memory list is the only copy of the retried entries.
                var result = await DeleteCardsFromTempLearnAsync(cardSetId);

                if (!result)
                {
                    return result;
                }

                if (shuffleMode == ShuffleModeType.Shuffle)
                {
                    listOfItems = ShuffleUtil.ShuffleList(listOfItems, 7);
                }

                // Only the retried entries are inserted again. The method returns true only when
                // the insert reports more than zero rows, so an empty selection gives false even
                // though the table is already cleared.
                return await _repository.BulkInsertAsync(listOfItems) > 0;
            }
            catch (Exception ex)
            {
                _logService.LogException(
                    "Could not add cards to TempLearn for retry. " +
                    $"CardSetId: {cardSetId} | RestartType: {restartType}",
                    ex, LogSeverity.Error);
                return false;
            }
        }

        private async Task<bool> ProcessContinuousLearnAsync(LearnSettingInfo learnSettingInfo)
        {
            try
            {
                // Both reads happen before the delete, because tempLearnCards must still hold the
                // old progress once the table is rebuilt.
                var cardsToLearn = await _repository.GetAllWhereAsync<Card>(x => x.CardSetId == learnSettingInfo.CardSetId);
                var tempLearnCards = await _repository.GetAllWhereAsync<TempLearn>(x => x.CardSetId == learnSettingInfo.CardSetId);

                if (await DeleteCardsFromTempLearnAsync(learnSettingInfo.CardSetId))
                {
                    if (learnSettingInfo.ShuffleMode == (int) ShuffleModeType.Shuffle)
                    {
                        cardsToLearn = ShuffleUtil.ShuffleList(cardsToLearn.ToList(), 7);
                    }
                    else
                    {
                        cardsToLearn = cardsToLearn.OrderBy(x => x.OrderIndex);
                    }

                    // A Custom limit applies only when CardsToLearn has a non-zero value; null or
                    // zero inserts every card of the set.
                    if (learnSettingInfo.LearnMode == LearnMode.Custom &&
                        learnSettingInfo.CardsToLearn != null &&
                        learnSettingInfo.CardsToLearn != 0)
                    {
                        await _repository.BulkInsertAsync(cardsToLearn
                            .Take(learnSettingInfo.CardsToLearn.Value)
                            .Select(card => card.ToTempLearn()).ToList());
                    }
                    else
                    {
                        await _repository.BulkInsertAsync(cardsToLearn
                            .Select(card => card.ToTempLearn()).ToList());
                    }

                    // Copies Asked and IsCorrect from each old entry onto the new entry with the
                    // same CardId. Old entries whose card was not inserted again, for example
                    // because it fell beyond the Custom limit, are dropped.
                    foreach (var tempLearnCard in tempLearnCards)
                    {
                        // The lookup matches on CardId alone, not on the card set.
                        var card = await _repository.GetAsync<TempLearn>(x => x.CardId == tempLearnCard.CardId);
                        if (card != null)
                        {
                            card.Asked = tempLearnCard.Asked;
                            card.IsCorrect = tempLearnCard.IsCorrect;
                            await _repository.InsertOrReplaceAsync<TempLearn>(card);
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                _logService.LogException($"Could not add cards to TempLearn on continuous learning. UserId : {learnSettingInfo.UserId} CardSetId : {learnSettingInfo.CardSetId}", e,
                    LogSeverity.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills TempLearn with every card of the set, or with the first CardsToLearn cards in
        /// Custom mode, after the caller has emptied it.
        /// </summary>
        private async Task<bool> ProcessStartLearnAsync(LearnSettingInfo learnSettingInfo)
        {
            try
            {
                var cardsToLearn = await _repository.GetAllWhereAsync<Card>(x =>
                    x.CardSetId == learnSettingInfo.CardSetId);

                // ShuffleModeType.Shuffle shuffles the cards; any other value orders them by
                // OrderIndex.
                if (learnSettingInfo.ShuffleMode == (int) ShuffleModeType.Shuffle)
                {
                    cardsToLearn = ShuffleUtil.ShuffleList(cardsToLearn.ToList(), 7);
                }
                else
                {
                    cardsToLearn = cardsToLearn.OrderBy(x => x.OrderIndex);
                }

                if (learnSettingInfo.LearnMode == LearnMode.Custom &&
                    learnSettingInfo.CardsToLearn != null &&
                    learnSettingInfo.CardsToLearn != 0)
                {
                    // Take runs after the shuffle or the ordering, so a limit of 10 takes 10
                    // random cards when shuffling, or the 10 lowest OrderIndex values otherwise.
                    await _repository.BulkInsertAsync(cardsToLearn
                        .Take(learnSettingInfo.CardsToLearn.Value)
                        .Select(card => card.ToTempLearn()).ToList());
                }
                else
                {
                    await _repository.BulkInsertAsync(cardsToLearn
                        .Select(card => card.ToTempLearn()).ToList());
                }
            }
            catch (Exception ex)
            {
                _logService.LogException(
                    $"Could not add cards to TempLearn. UserId : {learnSettingInfo.UserId} CardSetId : {learnSettingInfo.CardSetId}",
                    ex, LogSeverity.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Used only in System mode. It returns the unasked entries at or below cardSetLevel that
        /// belong to the level holding the most of them.
        /// </summary>
        private async Task<IEnumerable<TempLearn>> GetTempLearnForSystem(Guid cardSetId, int cardSetLevel)
        {
            var nextTempLearnCards = (await _repository.
                                         GetAllWhereAsync<TempLearn>(x =>
                                             x.CardSetId == cardSetId &&
                                             x.Asked == false &&
                                             x.CardLevel <= cardSetLevel))
                                    .ToList();

            // For levels 1 to 4 this counts the unasked cards per level. Cards with a level outside
            // 1 to 4 are fetched but never chosen.
            var highestLevels = Enumerable
                .Range(1, 4)
                .Select(level => new HighestLevel()
                {
                    CardCount = nextTempLearnCards.Count(x => x.CardLevel == level),
                    Level = level
                }).ToList();

            // The largest count wins and ties go to the lower level. Example: counts 2, 5, 5 and 0
            // for levels 1 to 4 choose level 2; if all counts are 0, level 1 is chosen and the
            // result is empty.
            var highest = highestLevels
                .OrderByDescending(x => x.CardCount)
                .ThenBy(x => x.Level)
                .FirstOrDefault();

            return highest != null ? nextTempLearnCards.Where(x => x.CardLevel == highest.Level) : new List<TempLearn>();
        }

        /// <summary>
        /// Returns null when no unasked entry is left, which tells the caller the round has no more
        /// cards.
        /// </summary>
        public async Task<LearningCard> GetCardAsync(Guid cardSetId, int cardSetLevel, LearnMode learnMode)
        {
            var remainingCards = learnMode == LearnMode.System
                ? await GetTempLearnForSystem(cardSetId, cardSetLevel)
                : await _repository.GetAllWhereAsync<TempLearn>(x => x.CardSetId == cardSetId && x.Asked == false);

            // Takes the first entry in the order the repository or the level filter returns, which
            // keeps the insertion order set up when the session started.
            var tempLearn = remainingCards.ToList().FirstOrDefault();
            if (tempLearn == null)
            {
                return null;
            }

            var card = await _repository.GetAsync<Card>(x => x.CardId == tempLearn.CardId);

            if (card != null)
            {
                // Wraps FrontText and BackText in the HTML page template before returning them.
                var learningCard = CreateLearningCard(card);
                // Only cards with ControlType 2 get their CardAnswer rows attached; all other
                // cards return with an empty LearningCardAnswer list.
                if (card.ControlType != 2)
                {
                    return learningCard;
                }

                var answers = await _repository.GetAllWhereAsync<CardAnswer>(x => x.CardId == card.CardId);
                foreach (var answer in answers)
                {
                    learningCard.LearningCardAnswer.Add(CreateLearningCardAnswer(answer));
                }

                return learningCard;
            }

            // If card is null the card with the id does not exist in the cards table
            // Delete this Entry in the TempLearn table and call GetCardAsync recursive.
            await _repository.DeleteOneAsync<Card>(tempLearn);
            return await GetCardAsync(cardSetId, cardSetLevel, learnMode);
        }

        /// <summary>
        /// Sends the result to the server while connected; otherwise, or when the server reports
        /// that it did not save it, the result is stored locally as a QuestionResult row.
        /// </summary>
        public async Task SendQuestionResultAsync(LearnSettingInfo learnSettingInfo, bool isAnswerCorrect, DateTime startTime, LearningCard learningCard,
            bool isConnected)
        {
            // Declared outside the try so the catch can still store the result when sending fails
            // after the input was built.
            QuestionResultInput questionResultInput = null;
            try
            {
                questionResultInput = CreateQuestionResultInput(isAnswerCorrect, learningCard, learnSettingInfo.CardSetLevel,
                    learnSettingInfo.UserId, learnSettingInfo, startTime);

                if (isConnected)
                {
                    var httpResult = await _httpClient.SendQuestionResult(questionResultInput);
                    if (!httpResult.SavedSuccessfully)
                    {
                        await _repository.InsertAsync<QuestionResult>(questionResultInput.ToQuestionResult());
                    }
                }
                else
                {
                    await _repository.InsertAsync<QuestionResult>(questionResultInput.ToQuestionResult());
                }
            }
            catch (Exception e)
            {
                _logService.LogException(
                    $"Could not send or save questionResult. CardSetId {learningCard.CardSetId} | UserId {learnSettingInfo.UserId}",
                    e, LogSeverity.Error);
                // Null only when building the input threw, in which case there is nothing to
                // store.
                if (questionResultInput != null)
                {
                    await _repository.InsertAsync<QuestionResult>(questionResultInput.ToQuestionResult());
                }
            }
        }

        /// <summary>
        /// Compares each answer's IsCorrect with the checkbox of the same CardAnswerId and marks
        /// the checkboxes for display. Example: answer A correct and B wrong with only B checked
        /// gives A IsCorrect, B IsWrong and answeredCorrect false.
        /// </summary>
        public void CheckAnswer(LearningCard learningCard, IReadOnlyCollection<BindableCheckBoxModel> checkBoxList,
            out bool answeredCorrect)
        {
            // Starts true, so a card with no answers, or with no matching checkboxes, counts as
            // answered correctly.
            answeredCorrect = true;
            foreach (var cardAnswer in learningCard.LearningCardAnswer)
            {
                var checkBox = checkBoxList.FirstOrDefault(x => x.CardAnswerId == cardAnswer.CardAnswerId);
                if (checkBox == null)
                {
                    // An answer without a matching checkbox is ignored and cannot make the result
                    // wrong.
                    continue;
                }

                if (cardAnswer.IsCorrect == checkBox.IsChecked)
                {
                    // A correct answer that was rightly checked is highlighted; a wrong answer
                    // that was rightly left unchecked gets no mark.
                    if (cardAnswer.IsCorrect)
                    {
                        checkBox.IsCorrect = true;
                    }
                }
                else
                {
                    answeredCorrect = false;
                    if (cardAnswer.IsCorrect)
                    {
                        checkBox.IsCorrect = true;
                    }
                    else
                    {
                        checkBox.IsWrong = true;
                    }
                }
            }

            // ToList forces the lazy Select to run; without it the lambda would never execute and
            // no checkbox would be disabled.
            checkBoxList.Select(c => { c.IsEnabled = false; return c; }).ToList();
        }

        public async Task<ProgressStatus> LoadProgressStatusAsync(Guid cardSetId, int cardSetLevel)
        {
            var learnedCards = (await _repository
                    .GetAllWhereAsync<TempLearn>(x => x.CardSetId == cardSetId))
                .ToList();

            // The percentage is computed in integers before the conversion to double, so 1 asked
            // of 3 gives 100 / 3 = 33, and after the division by 100 it gives 0.33. The Any check
            // avoids dividing by zero when the set has no entries.
            double percentagedone = learnedCards.Any(x => x.Asked) ? (learnedCards.Count(x => x.Asked) * 100 / learnedCards.Count) : 0;
            percentagedone /= 100;

            // Skipped counts asked entries with IsCorrect null, which is what ProcessUserSkipAsync
            // writes.
            return new ProgressStatus
            {
                AnsweredCorrect = learnedCards.Count(x => x.Asked && x.IsCorrect == true),
                AnsweredWrong = learnedCards.Count(x => x.Asked && x.IsCorrect == false),
                Skipped = learnedCards.Count(x => x.Asked && x.IsCorrect == null),
                CardLearned = learnedCards.Count(x => x.Asked),
                CardToLearn = learnedCards.Count(x => x.Asked == false),
                TotalCardCount = learnedCards.Count(),
                PercentageOfDone = percentagedone.ToString(CultureInfo.InvariantCulture)
            };
        }

        /// <summary>
        /// Passing null marks the entry as asked but unanswered, so it counts as skipped and
        /// RetryUnanswered picks it up.
        /// </summary>
        public async Task ProcessUserSkipAsync(LearningCard learningCard)
        {
            await UpdateTempLearnAsync(
                learningCard.CardId,
                null,
                learningCard.CardLevel);
        }

        public async Task ProcessUserAnswerAsync(LearnSettingInfo learnSettingInfo, LearningCard learningCard, bool answerResult, DateTime startTime, bool isConnected)
        {
            try
            {
                // TempLearn is updated first, so the next GetCardAsync call no longer serves this
                // card.
                await UpdateTempLearnAsync(
                    learningCard.CardId,
                    answerResult,
                    learningCard.CardLevel);

                SendQuestionResultAsync(learnSettingInfo, answerResult, startTime, learningCard, isConnected);
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not ProcessUserAnswerAsync vor cardId: {learningCard.CardId} | LearnMode: {learnSettingInfo.LearnMode} | UserId: {learnSettingInfo.UserId}",
                    ex, LogSeverity.Error);
                // The exception is logged here and then passed on to the caller.
                throw;
            }
        }

        public async Task<CheckBoxResult> ProcessCheckAnswerAsync(LearnSettingInfo learnSettingInfo, DateTime startTime,
            bool isConnected, LearningCard learningCard, List<BindableCheckBoxModel> checkBoxList)
        {
            try
            {
                // CheckAnswer sets IsCorrect, IsWrong and IsEnabled on the checkboxes, and that
                // same list is returned in the result.
                CheckAnswer(learningCard, checkBoxList, out var answeredCorrect);

                await UpdateTempLearnAsync(
                    learningCard.CardId,
                    answeredCorrect,
                    learningCard.CardLevel);

                SendQuestionResultAsync(learnSettingInfo, answeredCorrect, startTime, learningCard, isConnected);

                return new CheckBoxResult
                {
                    CheckBoxList = checkBoxList,
                    IsCorrect = answeredCorrect
                };
            }
            catch (Exception ex)
            {
                _logService.LogException(
                    $"Could not ProcessCheckAnswerAsync vor cardId: {learningCard.CardId} | LearnMode: {learnSettingInfo.LearnMode} | UserId: {learnSettingInfo.UserId}",
                    ex, LogSeverity.Error);
                throw;
            }
        }

        /// <summary>
        /// Levels belong to the system method only; the other methods hand the settings back
        /// unchanged.
        /// </summary>
        public Task<LearnSettingInfo> ProcessSystemLearnRestartAsync(LearnSettingInfo learnSettingInfo, bool isConnected)
        {
            return Task.FromResult(learnSettingInfo);
        }

        public Task<LearnSettingInfo> ProcessNewRound(LearnSettingInfo learnSettingInfo)
        {
            // Hands back the settings unchanged, like ProcessSystemLearnRestartAsync.
            return Task.FromResult(learnSettingInfo);
        }

        public Task<LearnSettingInfo> ProcessNextLevel(LearnSettingInfo learnSettingInfo, bool isConnected)
        {
            // Hands back the settings unchanged, like ProcessSystemLearnRestartAsync.
            return Task.FromResult(learnSettingInfo);
        }

        /// <summary>
        /// Without levels there is no round or level to advance.
        /// </summary>
        public Task<LearnProcessStatusType> CheckLearnProcessStatus(LearnSettingInfo learnSettingInfo)
        {
            return Task.FromResult(LearnProcessStatusType.Finished);
        }

        /// <summary>
        /// Deletes from temp learn.
        /// </summary>
        /// <param name="cardSetId">The id of the card set.</param>
        /// <returns></returns>
        private async Task<bool> DeleteCardsFromTempLearnAsync(Guid cardSetId)
        {
            try
            {
                // Removes every TempLearn row of the card set and returns the repository's result;
                // any exception is logged and turned into false, which callers read as a reason to
                // stop.
                return await _repository.DeleteQueryAsync<TempLearn>($"Delete from {nameof(TempLearn)} where "
                                                             + $"{nameof(TempLearn.CardSetId)} = '{cardSetId}'");
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not delete cards from TempLearn. CardSetId {cardSetId}", ex, LogSeverity.Error);
                return false;
            }
        }

        /// <summary>
        ///     Creates the question result input.
        /// </summary>
        /// <param name="isAnswerCorrect">if set to <c>true</c> [is answer correct].</param>
        /// <param name="learningCard"></param>
        /// <param name="cardSetLevel"></param>
        /// <param name="userId">The user identifier.</param>
        /// <param name="learnSettingInfo"></param>
        /// <param name="startTime"></param>
        /// <returns></returns>
        private QuestionResultInput CreateQuestionResultInput(bool isAnswerCorrect, LearningCard learningCard, int cardSetLevel,
            Guid userId, LearnSettingInfo learnSettingInfo, DateTime startTime)
        {
            // CardRound and CardSetRound are fixed values here. DateTime and EndDate each read
            // UtcNow on their own, so they can differ slightly, while StartDate keeps whatever the
            // caller passed.
            return new QuestionResultInput
            {
                AnswerCorrect = isAnswerCorrect,
                CardId = learningCard.CardId,
                CardLevel = learningCard.CardLevel,
                ControlType = learningCard.ControlType,
                CardSetId = learningCard.CardSetId,
                CardSetLevel = cardSetLevel,
                DeviceInformation = _deviceInformation,
                UserId = userId,
                CardRound = 0,
                LearnSystemType = (int) learnSettingInfo.LearnMode,
                CardSetRound = 1,
                LearnRoundId = learnSettingInfo.LearnRoundId,
                DateTime = DateTime.UtcNow,
                StartDate = startTime,
                EndDate = DateTime.UtcNow
            };
        }

        /// <summary>
        /// Updates an entry in the TempLearn table.
        /// </summary>
        /// <param name="cardId">The id of the card.</param>
        /// <param name="answerResult"></param>
        /// <param name="cardLevel"></param>
        public async Task UpdateTempLearnAsync(Guid cardId, bool? answerResult, int cardLevel)
        {
            var result = await _repository.GetAsync<TempLearn>(x => x.CardId == cardId);
            if (result != null)
            {
                result.Asked = true;
                result.IsCorrect = answerResult;
                // Takes the level from the LearningCard, which CreateLearningCard copied from the
                // Card row.
                result.CardLevel = cardLevel;
                await _repository.InsertOrReplaceAsync<TempLearn>(result);
            }
        }

        /// <summary>
        /// Creates an LearningCard from Card.
        /// </summary>
        /// <param name="card">The card.</param>
        private LearningCard CreateLearningCard(Card card)
        {
            // Replace puts the card text into the {htmlInnerText} slot of HtmlOuterPrefix, so the
            // text is shown inside the body of a centred white page.
            return new LearningCard
            {
                CardSetId = card.CardSetId,
                CardId = card.CardId,
                ControlType = card.ControlType,
                BackText = HtmlOuterPrefix.Replace("{htmlInnerText}",card.BackText),
                FrontText = HtmlOuterPrefix.Replace("{htmlInnerText}", card.FrontText),
                LearningCardAnswer = new List<LearningCardAnswer>(),
                CardLevel = card.CardLevel
            };
        }

        /// <summary>
        /// Creates a LearningCardAnswer from CardAnswere.
        /// </summary>
        /// <param name="cardAnswer">The card answer.</param>
        private LearningCardAnswer CreateLearningCardAnswer(CardAnswer cardAnswer)
        {
            // Copies the fields CheckAnswer needs: CardAnswerId to find the checkbox and IsCorrect
            // to compare with it.
            return new LearningCardAnswer
            {
                AnswerText = cardAnswer.AnswerText,
                CardId = cardAnswer.CardId,
                IsCorrect = cardAnswer.IsCorrect,
                CardAnswerId = cardAnswer.CardAnswerId
            };
        }
    }
}

/*
 * Each learn method covers a whole run from the settings it is given. It starts the run, hands out
 * cards by set and level, records skips, answers and checkbox checks, and reports progress and the
 * run's status. To move on it starts a new round, goes to the next level or does a system restart,
 * and each of these three returns the LearnSettingInfo to use next. Answer handling and the level
 * and restart steps also take whether a connection exists, and answers take a start time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Contracts.Strategy
{
    /// <summary>
    /// A learn method (simple, exam or system), found by its Name.
    /// </summary>
    public interface ILearnMethod
    {
        string Name { get; }
        Task<bool> StartLearnAsync(LearnSettingInfo learnSettingInfo, RestartType restartType, bool continuousLearning);
        /// <summary>
        /// Returns null when no card is left in the round.
        /// </summary>
        Task<LearningCard> GetCardAsync(Guid cardSetId, int cardSetLevel, LearnMode learnMode);
        Task<ProgressStatus> LoadProgressStatusAsync(Guid cardSetId, int cardSetLevel);
        Task ProcessUserSkipAsync(LearningCard learningCard);
        Task ProcessUserAnswerAsync(LearnSettingInfo learnSettingInfo, LearningCard learningCard, bool answerResult, DateTime startTime, bool isConnected);
        Task<CheckBoxResult> ProcessCheckAnswerAsync(LearnSettingInfo learnSettingInfo, DateTime startTime, bool isConnected, LearningCard learningCard, List<BindableCheckBoxModel> checkBoxList);
        Task<LearnSettingInfo> ProcessSystemLearnRestartAsync(LearnSettingInfo learnSettingInfo, bool isConnected);
        Task<LearnSettingInfo> ProcessNewRound(LearnSettingInfo learnSettingInfo);
        Task<LearnSettingInfo> ProcessNextLevel(LearnSettingInfo learnSettingInfo, bool isConnected);
        Task<LearnProcessStatusType> CheckLearnProcessStatus(LearnSettingInfo learnSettingInfo);
    }
}

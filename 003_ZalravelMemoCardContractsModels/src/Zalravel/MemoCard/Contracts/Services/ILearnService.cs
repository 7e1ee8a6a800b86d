/*
 * Prepares a learn run from its settings, its restart type and whether learning is continuous. It
 * also keeps each card set's current learn config, which can be saved, read one at a time or all
 * together, and resumed through ContinueLearning.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface ILearnService
    {
        Task<bool> PrepareLearn(LearnSettingInfo learnSettingInfo, RestartType restartType, bool continuousLearning);
        Task SaveCurrentLearnConfig(LearnSettingInfo learnSettingInfo);
        Task<CurrentLearnConfig> GetCurrentLearnConfig(Guid cardSetId);
        Task<IEnumerable<CurrentLearnConfig>> GetCurrentLearnConfigs();
        Task<LearnSettingInfo> ContinueLearning(Guid cardSetId);
    }
}

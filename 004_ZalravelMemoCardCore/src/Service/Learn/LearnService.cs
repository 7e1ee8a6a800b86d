/*
 * Maps the LearnMode in a LearnSettingInfo to a strategy name, resolves that learn method through
 * the resolver and hands the settings to its StartLearnAsync. Alongside this, it keeps one
 * CurrentLearnConfig row per card set in the repository so that a session can be picked up later.
 * ContinueLearning reads that row back, deserializes the stored settings and starts the same
 * strategy in Resume mode. A card set can only be resumed after SaveCurrentLearnConfig has stored
 * a config for it.
 */
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Strategy;
using Zalravel.MemoCard.Core.Extensions;
using Zalravel.MemoCard.Core.Helper;
using Zalravel.MemoCard.Core.LearnMethod;
using Zalravel.MemoCard.Core.LearnMethod.Methods;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Zalravel.MemoCard.Core.Service.Learn
{
    public class LearnService : ILearnService
    {
        private readonly ILearnMethodResolver _learnMethodResolver;
        private readonly IMcRepository _repository;
        private readonly ILogService _logService;

        public LearnService(ILearnMethodResolver learnMethodResolver, IMcRepository repository, ILogService logService)
        {
            _learnMethodResolver = learnMethodResolver;
            _repository = repository;
            _logService = logService;
        }

        /// <summary>
        /// Returns whatever the chosen strategy's StartLearnAsync returns. An unmapped LearnMode
        /// throws here, and a strategy name the resolver doesn't know throws inside Resolve.
        /// </summary>
        public async Task<bool> PrepareLearn(LearnSettingInfo learnSettingInfo, RestartType restartType, bool continuousLearning)
        {
            switch (learnSettingInfo.LearnMode)
            {
                case LearnMode.Simple:
                    return await StartLearn(_learnMethodResolver.Resolve(SimpleLearnMethod.LearnStrategyName), learnSettingInfo, restartType, continuousLearning);

                case LearnMode.System:
                    return await StartLearn(_learnMethodResolver.Resolve(SystemLearnMethod.LearnStrategyName),
                        learnSettingInfo, restartType, continuousLearning);

                case LearnMode.Exam:
                    return await StartLearn(_learnMethodResolver.Resolve(ExamLearnMethod.LearnStrategyName), learnSettingInfo, restartType, continuousLearning);

                default:
                    throw new Exception("Could not map learn method");
            }
        }

        /// <summary>
        /// Replaces every stored config for the card set with the current settings. Any failure is
        /// only logged as a warning, so callers can't see it. Because deletes run before the
        /// insert, a failing insert leaves the card set with no config.
        /// </summary>
        public async Task SaveCurrentLearnConfig(LearnSettingInfo learnSettingInfo)
        {
            try
            {
                var currentConfigs =
                    (await _repository.GetAllWhereAsync<CurrentLearnConfig>(x => x.CardSetId == learnSettingInfo.CardSetId)).ToList();

                if (currentConfigs.Any())
                {
                    foreach (var config in currentConfigs)
                        await _repository.DeleteOneAsync<CurrentLearnConfig>(config);
                }

                await _repository.InsertAsync<CurrentLearnConfig>(learnSettingInfo.ToCurrentLearnConfig());
            }
            catch (Exception e)
            {
                _logService.LogException("Could not save currentLearnConfig", e, LogSeverity.Warning);
            }
        }

        /// <summary>
        /// ContinueLearning treats a null result as meaning that no config was saved for this card
        /// set.
        /// </summary>
        public async Task<CurrentLearnConfig> GetCurrentLearnConfig(Guid cardSetId)
        {
            return await _repository.GetAsync<CurrentLearnConfig>(x => x.CardSetId == cardSetId);
        }

        public async Task<System.Collections.Generic.IEnumerable<CurrentLearnConfig>> GetCurrentLearnConfigs()
        {
            return await _repository.GetAllAsync<CurrentLearnConfig>();
        }

        /// <summary>
        /// Returns null when no config exists. The boolean from PrepareLearn is dropped, so a
        /// non-null result doesn't show whether the strategy actually started.
        /// </summary>
        public async Task<LearnSettingInfo> ContinueLearning(Guid cardSetId)
        {
            var currentConfig = await GetCurrentLearnConfig(cardSetId);

            if (currentConfig == null)
            {
                _logService.LogMessage("Could not find currentLearnConfig", $"For cardSetId: {cardSetId}",
                    String.Empty, LogSeverity.Warning);
                return null;
            }

            // The stored text is parsed as XML into LearnSettingInfo, and its LearnMode then
            // decides which strategy PrepareLearn resolves.
            var learnSettingInfo = currentConfig.SerializedLearnStrategy.XmlDeserializeFromString<LearnSettingInfo>();

            await PrepareLearn(learnSettingInfo, RestartType.Resume, true);

            return learnSettingInfo;
        }

        private async Task<bool> StartLearn(ILearnMethod learnMethod, LearnSettingInfo learnSettingInfo,
            RestartType restartType, bool continuousLearning)
        {
            return await learnMethod.StartLearnAsync(learnSettingInfo, restartType, continuousLearning);
        }
    }
}

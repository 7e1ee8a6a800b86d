/*
 * Keeps a single LearnSetting row as the app's learn preferences. GetLearnSettingsAsync reads the
 * stored row. When there is none, or the read fails, it creates defaults and stores them, so it is
 * the call that brings the row into being. Each Set method loads that row, changes one field and
 * writes it back with InsertOrReplaceAsync.
 */
using System;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Contracts.Services;

namespace Zalravel.MemoCard.Core.Service.Settings
{
    public class LearnSettingsService : ILearnSettingsService
    {
        private readonly IMcRepository _repository;
        private readonly ILogService _logService;
        public LearnSettingsService(IMcRepository repository, ILogService logService)
        {
            _repository = repository;
            _logService = logService;
        }

        public async Task<LearnSetting> GetLearnSettingsAsync()
        {
            try
            {
                // The always-true filter takes whichever row is stored, so the code treats that
                // row as the one settings record.
                var existingSetting = await _repository.GetAsync<LearnSetting>(x => true);
                if (existingSetting != null)
                {
                    return existingSetting;
                }

                //If first call return default LearnSetting
                var newLearnSettings = InitLearnSettings();
                // Storing the defaults here means later calls and the Set methods find a row
                // instead of null.
                await _repository.InsertOrReplaceAsync(newLearnSettings);
                return newLearnSettings;
            }
            catch (Exception e)
            {
                // A failed read is logged and answered with defaults, which are also written back,
                // so callers get a usable setting rather than the exception.
                _logService.LogException("Could not get LearnSettings", e, LogSeverity.Error);
                var newLearnSettings = InitLearnSettings();
                await _repository.InsertOrReplaceAsync(newLearnSettings);
                return newLearnSettings;
            }
        }

        public async Task SetShuffleMode(ShuffleModeType shuffleModeType)
        {
            // Needs an existing row, as created by GetLearnSettingsAsync. With none stored,
            // learnSettings is null and the next line throws a NullReferenceException. The same
            // holds for the other three setters.
            var learnSettings = await _repository.GetAsync<LearnSetting>(x => true);
            learnSettings.ShuffleMode = (int)shuffleModeType;
            await _repository.InsertOrReplaceAsync(learnSettings);
        }

        public async Task SetReverseMode(ReverseModeType reverseModeType)
        {
            var learnSettings = await _repository.GetAsync<LearnSetting>(x => true);
            learnSettings.ReverseMode = (int)reverseModeType;
            await _repository.InsertOrReplaceAsync(learnSettings);
        }

        public async Task SetWriteMode(WriteModeType writeModeType)
        {
            var learnSettings = await _repository.GetAsync<LearnSetting>(x => true);
            learnSettings.WriteMode = (int)writeModeType;
            await _repository.InsertOrReplaceAsync(learnSettings);
        }

        public async Task SetVibrationActive(bool isVibrationActive)
        {
            var learnSettings = await _repository.GetAsync<LearnSetting>(x => true);
            learnSettings.IsVibrationActive = isVibrationActive;
            await _repository.InsertOrReplaceAsync(learnSettings);
        }

        /// <summary>
        /// Enum values are stored as ints, as the setters above store them. Vibration defaults to
        /// false.
        /// </summary>
        private LearnSetting InitLearnSettings()
        {
            return new LearnSetting
            {
                ShuffleMode = (int)ShuffleModeType.Shuffle,
                WriteMode = (int)WriteModeType.Disable,
                ReverseMode = (int)ReverseModeType.FirstQuestion
            };
        }
    }
}

/*
 * Synchronises local card data with the server and uploads stored question results.
 * StartAccountSyncAsync sends the locally dirty cards and card sets. On a successful reply it
 * replaces the local card set, card, answer and folder tables and the user row with the server's
 * data. It then refreshes stored learn configs whose card set level changed and removes temp
 * learns for card sets no longer present. A shared Stopwatch times the run for the end log, and
 * StartSendSavedQuestionResult drains the QuestionResult table by sending and deleting rows one at
 * a time.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.HttpClient;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Core.Configuration;
using Zalravel.MemoCard.Core.Extensions;
using Zalravel.MemoCard.Core.Helper;

namespace Zalravel.MemoCard.Core.Service
{
    public class SynchronisationService : ISynchronisationService
    {
        private readonly IMemoCardHttpClient _httpClient;
        private readonly ILogService _logService;

        private readonly IMcRepository _repository;
        /// <summary>
        /// Reused across syncs: it is restarted at each sync start and stopped after a successful
        /// run, so the logged Elapsed covers both the request and the local writes.
        /// </summary>
        private readonly Stopwatch _stopwatch;
        private readonly string _deviceInformation;

        public SynchronisationService(
            IMemoCardHttpClient httpClient,
            IMcRepository repository,
            ILogService logService,
            string deviceInformation)
        {
            _httpClient = httpClient;
            _repository = repository;
            _logService = logService;
            _deviceInformation = deviceInformation;
            _stopwatch = new Stopwatch();
        }

        /// <summary>
        /// Returns the server's sync result, so callers can tell from IsSuccess whether it was
        /// applied.
        /// </summary>
        public async Task<SyncAccountPayload> StartAccountSyncAsync(Guid userId, string sysLang, Guid cardSetIdToSync, bool syncOneCardSet = false)
        {
            LogSyncStart(userId);
            _stopwatch.Restart();

            //Build the Synchronisation Input
            var syncInput = new SyncAccountInput
            {
                UserId = userId,
                DirtyCards = (await _repository.GetAllWhereAsync<Card>(x => x.IsDirty)).ToList(),
                DirtyCardSets = (await _repository.GetAllWhereAsync<CardSet>(x => x.IsDirty)).ToList(),
                DeviceInformation = _deviceInformation,
                SysLang = sysLang,
                AppId = HttpClientSettings.AppId,
                SynchOneCardSet = syncOneCardSet,
                CardSetIdToSynch = cardSetIdToSync
            };

            //Call Synchronisation API
            var syncResult = await _httpClient.GetSynchronisedAccountAsync(syncInput);
            if (syncResult.IsSuccess)
            {
                // Runs first because the later steps take the server's card set list from
                // mappedSyncData. When IsSuccess is false, nothing local is changed and the server
                // result is still returned.
                var mappedSyncData = await BulkInsertSynchronisedData(syncResult);
                await UpdateLearnConfigInfo(mappedSyncData.CardSets);
                await CleanUpTempTable(mappedSyncData.CardSets);
                _stopwatch.Stop();
                LogSyncEnd(userId, mappedSyncData);
            }
            else
            {
                // The failure is only logged, wrapped in a new exception; nothing is thrown to the
                // caller.
                _logService.LogException("Could not finishing Synch.", new Exception("Result IsSuccess was false"), LogSeverity.Error);
            }

            return syncResult;
        }

        public async Task StartSendSavedQuestionResult()
        {
            try
            {
                var questionResults = (await _repository.GetAllAsync<QuestionResult>()).ToList();
                // Each result is deleted right after it is sent. If a send throws, the catch below
                // ends the loop, and that result and all unsent ones stay stored for the next
                // call.
                if (questionResults.Any())
                {
#pragma warning disable CA1031 // Do not catch general exception types
                    foreach (var questionResult in questionResults)
                    {
                        await _httpClient.SendQuestionResult(questionResult.ToQuestionResultInput(_deviceInformation));
                        await _repository.DeleteOneAsync(questionResult);
                    }
                }
            }
            catch (Exception e)
            {
                _logService.LogException("SendSavedQuestionResult failed", e, LogSeverity.Error);
            }
        }

        /// <summary>
        /// Compares each stored learn config's CardSetLevel, read from its XML-serialized strategy,
        /// with the synced card set's level. On a mismatch the config row is deleted and a new one,
        /// built from the updated LearnSettingInfo, is inserted. The try sits inside the loop, so a
        /// failure for one card set is logged and the others are still processed.
        /// </summary>
        private async Task UpdateLearnConfigInfo(List<CardSet> cardSets)
        {
            foreach (var cardSet in cardSets)
            {
                try
                {
                    var learnConfigs = (await _repository.GetAllWhereAsync<CurrentLearnConfig>(x => x.CardSetId == cardSet.CardSetId)).ToList();
                    if (learnConfigs.Any())
                    {
                        foreach (var config in learnConfigs)
                        {
                            var learnSettingInfo = SerializerUtil.XmlDeserializeFromString<LearnSettingInfo>(config.SerializedLearnStrategy);
                            if (cardSet.CardSetLevel != learnSettingInfo.CardSetLevel)
                            {
                                await _repository.DeleteOneAsync(config);
                                learnSettingInfo.CardSetLevel = cardSet.CardSetLevel;
                                config.SerializedLearnStrategy = SerializerUtil.SerializeObject(learnSettingInfo);
                                await _repository.InsertAsync(learnSettingInfo.ToCurrentLearnConfig());
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    _logService.LogException("Could not save currentLearnConfig", e, LogSeverity.Error);
                }
            }
        }

        private async Task CleanUpTempTable(List<CardSet> cardSets)
        {
            try
            {
                var tempLearns = (await _repository.GetAllAsync<TempLearn>()).ToList();
                if (tempLearns.Any() && cardSets.Any())
                {
                    // Selects temp learns whose CardSetId matches no synced card set. For example,
                    // temp learns for sets A and B with synced sets A and C select only B. Because
                    // of the cardSets.Any() guard above, an empty sync result deletes nothing.
                    var toDeleteTempLearns = tempLearns.Where(item => cardSets.All(x => x.CardSetId != item.CardSetId));
                    foreach (var item in toDeleteTempLearns)
                    {
                        await _repository.DeleteOneAsync(item);
                        // GetAsync returns a single match, so each deleted temp learn removes at
                        // most one CurrentLearnConfig.
                        var currentLearnConfig = await _repository.GetAsync<CurrentLearnConfig>(x => x.CardSetId == item.CardSetId);
                        if (currentLearnConfig != null)
                        {
                            await _repository.DeleteOneAsync(currentLearnConfig);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logService.LogException("Sync cleanUpTempTable failed", e, LogSeverity.Error);
            }
        }

        private async Task<MappedSyncData> BulkInsertSynchronisedData(SyncAccountPayload syncAccountPayload)
        {
            var mappedSyncData = syncAccountPayload.ToMappedSyncData();

            mappedSyncData.ImportedCardSets = await BulkInsertAsync(mappedSyncData.CardSets);
            mappedSyncData.ImportedCards = await BulkInsertAsync(mappedSyncData.Cards);
            mappedSyncData.ImportedCardAnswers = await BulkInsertAsync(mappedSyncData.CardAnswers);
            mappedSyncData.ImportedCardSetFolders = await BulkInsertAsync(mappedSyncData.CardSetFolders);

            //OverWrite old User if userId is same
            await _repository.InsertOrReplaceAsync(mappedSyncData.McUser);

            return mappedSyncData;
        }

        /// <summary>
        /// Deletes every existing row of T before inserting, so the local table ends up holding
        /// only the server's items. The returned count feeds the Imported figures in the end log.
        /// </summary>
        private async Task<int> BulkInsertAsync<T>(IEnumerable<T> listOfItems)
            where T : class, new()
        {
            await _repository.DeleteAllItemsAsync<T>();
            return await _repository.BulkInsertAsync(listOfItems);
        }

        private void LogSyncStart(Guid userId)
        {
            _logService.LogMessage("Sync started", $"User {userId} started synchronisation process", string.Empty, LogSeverity.Info);
        }

        private void LogSyncEnd(Guid userId, MappedSyncData mappedSyncData)
        {
            _logService.LogMessage("Sync finished",
                $"User {userId} successfully synchronised account",
                $"SyncResult ExecTime ({_stopwatch.Elapsed}): CardSets: {mappedSyncData.ImportedCardSets} | " +
                $"Cards: {mappedSyncData.ImportedCards} | " +
                $"CardAnswers: {mappedSyncData.ImportedCardAnswers} |" +
                $" Folders: {mappedSyncData.ImportedCardSetFolders}",
                LogSeverity.Info);
        }
    }
}

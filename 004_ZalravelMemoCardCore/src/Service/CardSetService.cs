/*
 * Manages card sets by combining a local repository with a remote HTTP API. Reads of the user's
 * own sets come from the local store, while public sets, detail views and copies come from the
 * server. Add, update and delete go to the server first, and the local database is changed only
 * after the server reports success. The private server helpers log transport exceptions and turn
 * them into failed results, so the public methods only need to check a success flag. Local
 * failures are logged and turned into a return value, so no exception reaches the caller except
 * from the public search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.HttpClient;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.CardSets;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Core.Configuration;
using Zalravel.MemoCard.Core.Extensions;

namespace Zalravel.MemoCard.Core.Service
{
    /// <summary>
    /// Holds no cache or mutable state of its own; every call reads from or writes to the
    /// repository or the HTTP client directly.
    /// </summary>
    public class CardSetService : ICardSetService
    {
        private readonly IMcRepository _repository;
        private readonly IMemoCardHttpClient _httpClient;
        private readonly ILogService _logService;
        /// <summary>
        /// Sent unchanged in every add, update and delete request built by the private server
        /// helpers.
        /// </summary>
        private readonly string _deviceInformation;

        public CardSetService(IMcRepository repository, IMemoCardHttpClient httpClient, ILogService logService, string deviceInformation)
        {
            _repository = repository;
            _httpClient = httpClient;
            _logService = logService;
            _deviceInformation = deviceInformation;
        }

        /// <summary>
        /// Maps every stored card set, then filters by folder unless allFlashCards is true, in
        /// which case folderId is ignored.
        /// </summary>
        public async Task<IEnumerable<CardSetInfo>> GetCardSetInfoAsync(Guid folderId, bool allFlashCards)
        {
            var localCardSets = await _repository.GetAllAsync<CardSet>();

            if (allFlashCards)
            {
                return localCardSets.Select(cardSet => cardSet.ToCardSetInfo()).ToList();
            }

            // Filtering happens after mapping, so it compares the folder id carried on the mapped
            // info object.
            return localCardSets.Select(cardSet => cardSet.ToCardSetInfo()).Where(x => x.CardSetFolderId == folderId).ToList();
        }

        /// <summary>
        /// Returns null when no local card set has the given id.
        /// </summary>
        public async Task<CardSetInfo> GetCardSetInfo(Guid cardSetId)
        {
            var cardSet = await _repository.GetAsync<CardSet>(x => x.CardSetId == cardSetId);
            return cardSet?.ToCardSetInfo();
        }

        public async Task<CardSet> GetLocalCardSetAsync(Guid cardSetId)
        {
            return await _repository.GetAsync<CardSet>(x => x.CardSetId == cardSetId);
        }

        /// <summary>
        /// Unlike the other server calls, a failure here is logged and then rethrown, so callers
        /// must handle the exception themselves.
        /// </summary>
        public async Task<IEnumerable<CardSetInfo>> GetPublicCardSetInfoAsync(SearchFilterInput searchFilterInput)
        {
            try
            {
                var payload = await _httpClient.GetPublicCardSetAsync(searchFilterInput);

                // A page past the end yields an empty list rather than an error: with
                // TotalPageCount 2, page 2 returns results and page 3 returns an empty list.
                return payload.SearchFilter.TotalPageCount >= searchFilterInput.Page ? payload.Result.Select(cardSet => cardSet.ToCardSetInfo()).ToList() : new List<CardSetInfo>();
            }
            catch (Exception e)
            {
                _logService.LogException("Could not reach server to get public CardSets from mobile", e, LogSeverity.Error);
                throw;
            }
        }

        /// <summary>
        /// Passes straight through to the HTTP client with no logging or exception handling.
        /// </summary>
        public async Task<PublicCardSetDetail> GetPublicCardSetDetailAsync(PubilcCardSetDetailInput input)
        {
            return await _httpClient.GetPublicCardSetDetailAsync(input);
        }

        /// <summary>
        /// Returns null only when the server did not create the set; once the server succeeds, the
        /// new id is returned.
        /// </summary>
        public async Task<Guid?> AddNewCardSetAsync(EditCardSet editCardSet, Guid userId, string language)
        {
            var createCardSetPayload = await AddCardSetOnServerAsync(language, userId, editCardSet);

            if (!createCardSetPayload.IsSuccess)
            {
                return null;
            }

            try
            {
                await _repository.InsertAsync(createCardSetPayload.ToCardSet(editCardSet));
                return createCardSetPayload.CardSetId;
            }
            catch (Exception e)
            {
                // The id is still returned after a failed local insert, so the set can exist on
                // the server without a local row.
                _logService.LogException($"Could not add local cardset for userId: {userId} from mobile", e, LogSeverity.Error);
                return createCardSetPayload.CardSetId;
            }
        }

        /// <summary>
        /// The local rows are touched only after the server confirms the delete; a server failure
        /// leaves the local data as it was.
        /// </summary>
        public async Task<bool> DeleteCardSetAsync(Guid cardSetId, Guid userId, string language)
        {
            var deleteCardSetResult = await DeleteCardSetOnServerAsync(language, userId, cardSetId);

            if (!deleteCardSetResult)
            {
                return false;
            }

            return await DeleteCardSetLocalAsync(cardSetId);
        }

        /// <summary>
        /// Returns false both when the server rejects the update and when the local write fails
        /// afterwards; in the second case the server already holds the new values.
        /// </summary>
        public async Task<bool> UpdateCardSetAsync(EditCardSet editCardSet, Guid userId, string language)
        {
            var payload = await UpdateCardSetOnServerAsync(language, userId, editCardSet);

            if (!payload.IsSuccess)
            {
                return false;
            }

            try
            {
                var localCardSet = await _repository.GetAsync<CardSet>(x => x.CardSetId == editCardSet.CardSetId);

                if (localCardSet == null)
                {
                    // Thrown on purpose so the catch below logs it and returns false, the same as
                    // any other local failure.
                    throw new Exception("Could not update local Cardset becouse it is empty or not found in localDb");
                }

                // Keeps the stored category when the server returns no translated category.
                if (!string.IsNullOrWhiteSpace(payload.TranslatedCategory))
                {
                    localCardSet.Category = payload.TranslatedCategory;
                }
                
                localCardSet.CardSetName = editCardSet.CardSetName;
                // The folder id comes from the server response, not from the edit input, so the
                // server decides where the set is placed.
                localCardSet.CardSetFolderId = payload.CardSetFolderId;
                localCardSet.CardSetDesc = editCardSet.CardSetDesc;
                localCardSet.MainCategoryId = editCardSet.MainCategory;
                localCardSet.SubCategoryId = editCardSet.SubCategory;
                // When no main language is given, the field gets the default value of its type.
                localCardSet.LanguageId = editCardSet.MainLanguage.GetValueOrDefault();
                localCardSet.IsPublic = editCardSet.IsPublic;

                // Writes the whole modified row back, replacing the stored copy.
                await _repository.InsertOrReplaceAsync(localCardSet);

                return true;
            }
            catch (Exception e)
            {
                _logService.LogException($"Could not update local cardset for userId: {userId} from mobile", e, LogSeverity.Error);
                return false;
            }
        }

        /// <summary>
        /// Builds the request from the service's device information and the configured app id; any
        /// exception becomes a payload whose IsSuccess is false.
        /// </summary>
        private async Task<ModifyCardSetPayload> AddCardSetOnServerAsync(string language, Guid userId, EditCardSet editCardSet)
        {
            try
            {
                return await _httpClient.AddNewCardSetAsync(new ModifyCardSetInput
                {
                    DeviceInformation = _deviceInformation,
                    AppId = HttpClientSettings.AppId,
                    SysLang = language,
                    UserId = userId,
                    EditCardSet = editCardSet,
                });
            }
            catch (Exception e)
            {
                _logService.LogException("Could not reach server to add CardSet from mobile", e, LogSeverity.Error);
                return new ModifyCardSetPayload
                {
                    IsSuccess = false,
                };
            }
        }

        /// <summary>
        /// Builds the same request shape as the add helper but sends it to the update endpoint.
        /// </summary>
        private async Task<ModifyCardSetPayload> UpdateCardSetOnServerAsync(string language, Guid userId, EditCardSet editCardSet)
        {
            try
            {
                return await _httpClient.UpdateCardSetAsync(new ModifyCardSetInput
                {
                    DeviceInformation = _deviceInformation,
                    AppId = HttpClientSettings.AppId,
                    SysLang = language,
                    UserId = userId,
                    EditCardSet = editCardSet,
                });
            }
            catch (Exception e)
            {
                _logService.LogException("Could not reach server to add CardSet from mobile", e, LogSeverity.Error);
                return new ModifyCardSetPayload
                {
                    IsSuccess = false,
                };
            }
        }

        /// <summary>
        /// Reduces the server reply to its success flag, and returns false if the call throws.
        /// </summary>
        private async Task<bool> DeleteCardSetOnServerAsync(string language, Guid userId, Guid cardSetId)
        {
            try
            {
                var payload = await _httpClient.DeleteCardSetAsync(new DeleteCardSetInput
                {
                    AppId = HttpClientSettings.AppId,
                    SysLang = language,
                    UserId = userId,
                    DeviceInformation = _deviceInformation,
                    CardSetId = cardSetId,
                });

                return payload.IsSuccess;
            }
            catch (Exception e)
            {
                _logService.LogException($"Could not reach server to delete CardSet id: {cardSetId} from mobile", e, LogSeverity.Error);
                return false;
            }
        }

        /// <summary>
        /// The card set row is deleted first and its cards second; if the first query throws, the
        /// cards are left in place.
        /// </summary>
        private async Task<bool> DeleteCardSetLocalAsync(Guid cardSetId)
        {
            try
            {
                var cardSetDeleted =
                    await _repository.DeleteQueryAsync<CardSet>($"Delete from CardSet where CardSetId = '{cardSetId}'");

                var cardsDeleted =
                    await _repository.DeleteQueryAsync<Card>($"Delete from Card where CardSetId = '{cardSetId}'");

                // Both queries have already run before the results are combined, so a false result
                // from the first still lets the second run.
                return cardSetDeleted && cardsDeleted;
            }
            catch (Exception e)
            {
                _logService.LogException($"Could not delete local CardSet with Id: {cardSetId} from mobile", e, LogSeverity.Error);
                return false;
            }
        }

        /// <summary>
        /// Acts only on the server and changes no local data; an exception is logged and reported
        /// as false.
        /// </summary>
        public async Task<bool> CopyCardSet(Guid cardSetId, Guid userId)
        {
            try
            {
                return await _httpClient.CopyCardSet(cardSetId, userId);
            }
            catch (Exception e)
            {
                _logService.LogException($"Could not copy CardSet. Id: {cardSetId} | userId: {userId}", e, LogSeverity.Error);
                return false;
            }
        }
    }
}

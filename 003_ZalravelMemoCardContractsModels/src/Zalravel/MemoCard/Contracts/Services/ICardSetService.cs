/*
 * Works on card sets. It lists the set infos of a folder, reads one set locally, searches public
 * sets by a filter and reads a public set's detail. It also adds, updates, deletes and copies sets
 * for a user.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.CardSets;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface ICardSetService
    {
        Task<IEnumerable<CardSetInfo>> GetCardSetInfoAsync(Guid folderId, bool allFlashCards);
        Task<CardSetInfo> GetCardSetInfo(Guid cardSetId);
        Task<CardSet> GetLocalCardSetAsync(Guid cardSetId);
        Task<IEnumerable<CardSetInfo>> GetPublicCardSetInfoAsync(SearchFilterInput searchFilterInput);
        Task<PublicCardSetDetail> GetPublicCardSetDetailAsync(PubilcCardSetDetailInput input);
        /// <summary>
        /// Returns the new card set id, or null when the set could not be added.
        /// </summary>
        Task<Guid?> AddNewCardSetAsync(EditCardSet editCardSet, Guid userId, string language);
        Task<bool> DeleteCardSetAsync(Guid cardSetId, Guid userId, string language);
        Task<bool> UpdateCardSetAsync(EditCardSet editCardSet, Guid userId, string language);
        /// <summary>
        /// Unlike add, update and delete, copying takes no language.
        /// </summary>
        Task<bool> CopyCardSet(Guid cardSetId, Guid userId);
    }
}

/*
 * Works on single cards and on the cards of one set. It reads local cards and their view models,
 * searches and counts them, and upserts an edited card for a user. A card can be deleted locally
 * or on the server, and only the server delete takes a language.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;
using Zalravel.MemoCard.Contracts.Models.CardModel;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface ICardService
    {
        Card GetLocal(Guid cardId);
        Task<ObservableCollection<ViewCardModel>> GetLocalCardsForEdit(Guid cardSetId, bool descending);
        Task<bool> DeleteCardOnServerAsync(Guid cardId, Guid userId, string sysLang);
        Task<bool> DeleteCardLocalAsync(Guid cardId, Guid userId);
        Task<List<ViewCardModel>> SearchAsync(Guid cardSetId, bool descending, string searchTerm);
        Task<bool> UpsertCardAsync(Guid userId, EditCard editCard);
        Task<int> GetCardCountAsync(Guid cardSetId);
        string CreateCheckBoxControl(List<ViewCardAnswerModel> cardAnswers);
    }
}

/*
 * Gives a card's answers from local storage, either as stored CardAnswer rows returned at once or
 * as edit view models returned as a task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface ICardAnswerService
    {
        IEnumerable<CardAnswer> GetLocalCardAnswer(Guid cardId);
        Task<List<ViewCardAnswerModel>> GetLocalCardAnswerForEdit(Guid cardId);
    }
}

/*
 * Queries stored card answers by card id and returns them as rows, either synchronously or
 * asynchronously, or as ViewCardAnswerModel objects for editing. Each method runs the same
 * repository filter on CardId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;
using Zalravel.MemoCard.Contracts.Services;

namespace Zalravel.MemoCard.Core.Service
{
    public class CardAnswerService : ICardAnswerService
    {
        private readonly IMcRepository _repository;
        public CardAnswerService(IMcRepository repository)
        {
            _repository = repository;
        }

        public IEnumerable<CardAnswer> GetLocalCardAnswer(Guid cardId)
        {
            // Runs the async query on the thread pool and blocks on Result, so the caller waits
            // until the repository returns. Any exception surfaces wrapped in an
            // AggregateException.
            return Task.Run(async () =>
            {
                return await _repository.GetAllWhereAsync<CardAnswer>(x=>x.CardId == cardId);
            }).Result;
        }

        public async Task<IEnumerable<CardAnswer>> GetLocalCardAnswerAsync(Guid cardId)
        {
            return await _repository.GetAllWhereAsync<CardAnswer>(x=>x.CardId == cardId);
        }

        public async Task<List<ViewCardAnswerModel>> GetLocalCardAnswerForEdit(Guid cardId)
        {
            var answers = await _repository.GetAllWhereAsync<CardAnswer>(x=>x.CardId == cardId);

            // Copies the four fields into new view models, so edits to them don't touch the stored
            // rows.
            return new List<ViewCardAnswerModel>(answers.Select(cardAnswer =>
                new ViewCardAnswerModel
                {
                    CardId = cardAnswer.CardId,
                    AnswerText = cardAnswer.AnswerText,
                    IsCorrect = cardAnswer.IsCorrect,
                    CardAnswerId = cardAnswer.CardAnswerId
                }));
        }
    }
}

/*
 * Stores learn results through the shared repository and reads them back per card set. Both
 * methods pass straight through to the repository, with no caching or validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Services;

namespace Zalravel.MemoCard.Core.Service.Learn
{
    public class LearnResultService : ILearnResultService
    {
        private readonly IMcRepository _repository;

        public LearnResultService(IMcRepository repository)
        {
            _repository = repository;
        }

        public async Task SaveLearnResultAsync(LearnResult learnResult)
        {
            await _repository.InsertAsync(learnResult);
        }

        public async Task<List<LearnResult>> GetLearnResultAsync(Guid cardSetId)
        {
            // The filtered rows are turned into a List. A card set with no stored results gives an
            // empty list.
            return (await _repository.GetAllWhereAsync<LearnResult>(x => x.CardSetId == cardSetId)).ToList();
        }
    }
}

/*
 * Saves one learn result at a time and reads back the results of a card set as a list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataTable;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface ILearnResultService
    {
        Task SaveLearnResultAsync(LearnResult learnResult);
        Task<List<LearnResult>> GetLearnResultAsync(Guid cardSetId);
    }
}

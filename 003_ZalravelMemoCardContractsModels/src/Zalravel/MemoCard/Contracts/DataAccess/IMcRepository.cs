using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zalravel.MemoCard.Contracts.DataAccess
{
    /// <summary>
    /// Local database; the entity type picks the table.
    /// </summary>
    public interface IMcRepository
    {
        /// <summary>
        /// Returns the first matching row, or null when none matches.
        /// </summary>
        Task<T> GetAsync<T>(System.Linq.Expressions.Expression<Func<T, bool>> predicate) where T : class, new();
        Task<IEnumerable<T>> GetAllAsync<T>() where T : class, new();
        Task<IEnumerable<T>> GetAllWhereAsync<T>(System.Linq.Expressions.Expression<Func<T, bool>> predicate) where T : class, new();
        Task<int> InsertAsync<T>(T item) where T : class, new();
        Task<int> InsertOrReplaceAsync<T>(T item) where T : class, new();
        /// <summary>
        /// Returns the number of rows inserted.
        /// </summary>
        Task<int> BulkInsertAsync<T>(IEnumerable<T> items) where T : class, new();
        Task<int> DeleteOneAsync<T>(T item) where T : class, new();
        /// <summary>
        /// Deletes the row of the item's own type, whatever T is.
        /// </summary>
        Task<int> DeleteOneAsync<T>(object item) where T : class, new();
        /// <summary>
        /// Runs a delete statement; true when it ran, even if it matched no row.
        /// </summary>
        Task<bool> DeleteQueryAsync<T>(string query) where T : class, new();
        Task DeleteAllItemsAsync<T>() where T : class, new();
        /// <summary>
        /// Empties every table.
        /// </summary>
        Task TruncateAllTablesAsync();
    }
}

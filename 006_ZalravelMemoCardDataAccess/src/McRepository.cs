/*
 * Generic data access over one SQLite connection. Reads filter a table with a LINQ expression that
 * sqlite-net turns into SQL, and writes and deletes go straight to the connection.
 * TruncateAllTablesAsync empties each table listed by MemoCardDatabase in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SQLite;
using Zalravel.MemoCard.Contracts.DataAccess;

namespace Zalravel.MemoCard.DataAccess
{
    /// <summary>
    /// IMcRepository on the shared SQLite connection; the entity type picks the table.
    /// </summary>
    public class McRepository : IMcRepository
    {
        /// <summary>
        /// The connection is shared with others; this class never opens or closes it.
        /// </summary>
        private readonly SQLiteAsyncConnection _connection;

        public McRepository(SQLiteAsyncConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// Gives null when no row matches, and one of the matching rows when several match, with no
        /// order imposed.
        /// </summary>
        public async Task<T> GetAsync<T>(Expression<Func<T, bool>> predicate) where T : class, new()
        {
            return await _connection.Table<T>().Where(predicate).FirstOrDefaultAsync();
        }

        public async Task<IEnumerable<T>> GetAllAsync<T>() where T : class, new()
        {
            return await _connection.Table<T>().ToListAsync();
        }

        public async Task<IEnumerable<T>> GetAllWhereAsync<T>(Expression<Func<T, bool>> predicate) where T : class, new()
        {
            // Gives an empty list, not null, when no row matches.
            return await _connection.Table<T>().Where(predicate).ToListAsync();
        }

        public Task<int> InsertAsync<T>(T item) where T : class, new()
        {
            return _connection.InsertAsync(item);
        }

        public Task<int> InsertOrReplaceAsync<T>(T item) where T : class, new()
        {
            // Replaces the row that has the same primary key, or inserts the item when no such row
            // exists.
            return _connection.InsertOrReplaceAsync(item);
        }

        public Task<int> BulkInsertAsync<T>(IEnumerable<T> items) where T : class, new()
        {
            // sqlite-net runs InsertAllAsync in one transaction by default, so a failing item
            // rolls back the whole batch.
            return _connection.InsertAllAsync(items);
        }

        public Task<int> DeleteOneAsync<T>(T item) where T : class, new()
        {
            // Deletes by the item's primary key, so a type without one cannot be deleted this way.
            return _connection.DeleteAsync(item);
        }

        /// <summary>
        /// The item's own type picks the table, whatever T names.
        /// </summary>
        public Task<int> DeleteOneAsync<T>(object item) where T : class, new()
        {
            return _connection.DeleteAsync(item);
        }

        /// <summary>
        /// True once the statement ran, also when it matched no row; a failing statement throws.
        /// </summary>
        public async Task<bool> DeleteQueryAsync<T>(string query) where T : class, new()
        {
            // The statement runs exactly as given, so the caller writes the whole SQL; T plays no
            // part in it.
            await _connection.ExecuteAsync(query);
            return true;
        }

        public Task DeleteAllItemsAsync<T>() where T : class, new()
        {
            return _connection.DeleteAllAsync<T>();
        }

        public async Task TruncateAllTablesAsync()
        {
            // The tables are emptied one after another with no transaction around them, so a
            // failure stops the loop and leaves the later tables as they were.
            foreach (var tableType in MemoCardDatabase.TableTypes)
            {
                // A TableMapping built from the Type names the table, because the type is only
                // known at run time.
                await _connection.DeleteAllAsync(new TableMapping(tableType));
            }
        }
    }
}

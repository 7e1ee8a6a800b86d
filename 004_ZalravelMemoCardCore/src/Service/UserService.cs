/*
 * Keeps the app's user as a McUser row. AddNewUserToApp maps the app info to a McUser and writes
 * it with InsertOrReplaceAsync. GetLoggedInUserAsync returns whichever McUser row the always-true
 * filter finds.
 */
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Core.Extensions;

namespace Zalravel.MemoCard.Core.Service
{
    public class UserService : IUserService
    {
        private readonly IMcRepository _repository;

        public UserService(IMcRepository repository)
        {
            _repository = repository;
        }

        public async Task AddNewUserToApp(McUserAppInfo mcUserAppInfo)
        {
            var mcUser = mcUserAppInfo.ToMcUser();
            await _repository.InsertOrReplaceAsync(mcUser);
        }

        public async Task<McUser> GetLoggedInUserAsync()
        {
            // The sync service writes this same table with InsertOrReplaceAsync, so after a sync
            // this returns the user taken from the server payload.
            return await _repository.GetAsync<McUser>(x => true);
        }
    }
}

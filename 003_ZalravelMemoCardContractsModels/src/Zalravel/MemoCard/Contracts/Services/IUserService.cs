using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface IUserService
    {
        Task AddNewUserToApp(McUserAppInfo mcUserAppInfo);
        Task<McUser> GetLoggedInUserAsync();
    }
}

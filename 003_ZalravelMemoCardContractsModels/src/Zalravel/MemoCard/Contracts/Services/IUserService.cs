/*
 * Adds a new user to the app from its app info.
 */
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface IUserService
    {
        Task AddNewUserToApp(McUserAppInfo mcUserAppInfo);
    }
}

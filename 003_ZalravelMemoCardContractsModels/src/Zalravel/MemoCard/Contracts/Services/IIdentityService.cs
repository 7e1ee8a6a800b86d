/*
 * Login, activation mail, password reset and account creation each take the system language and
 * return their own payload type. The login check, the current-user lookup and sign-out take no
 * language.
 */
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Contracts.Services
{
    /// <summary>
    /// Login, sign-out and account requests of the app user.
    /// </summary>
    public interface IIdentityService
    {
        Task<AuthUserPayload> AuthenticateAsync(string emailAddress, string password, string sysLang);
        Task<bool> IsAuthenticated();
        Task<McUser> GetLoggedInUserAsync();
        Task SignOutAsync();
        Task<ResendActivationMailPayload> ResendActivationMailAsync(string emailAddress, string sysLang);
        Task<ResetPasswordPayload> ResetPasswordRequestAsync(string emailAddress, string sysLang);
        Task<CreateUserPayload> CreateUserAsync(int gender, string authKey, string emailAddress, string firstName, string lastName, string sysLang);
    }
}

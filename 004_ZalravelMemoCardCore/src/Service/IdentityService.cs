/*
 * Builds request inputs for login, registration, activation mail resend and password reset, each
 * stamped with the injected device information, and passes them to the HTTP client, returning its
 * payloads unchanged. Local sign-in state comes only from the repository: any stored McUser row
 * counts as signed in, and signing out truncates every table. No method here stores that row,
 * including after a successful AuthenticateAsync.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.HttpClient;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;

namespace Zalravel.MemoCard.Core.Service
{
    /// <summary>
    /// Provides basic login functionality
    /// </summary>
    public class IdentityService : IIdentityService
    {
        private readonly IMemoCardHttpClient _httpClient;

        private readonly IMcRepository _repository;

        private readonly String _deviceInformation;

        /// <summary>
        /// deviceInformation is copied into every input this service sends, so it stays fixed for
        /// the life of the instance.
        /// </summary>
        public IdentityService(IMemoCardHttpClient httpClient, IMcRepository repository, String deviceInformation)
        {
            _httpClient = httpClient;
            _repository = repository;
            _deviceInformation = deviceInformation;
        }

        /// <summary>
        /// The password goes out as AuthKey; the returned payload is neither inspected nor saved
        /// locally here.
        /// </summary>
        public async Task<AuthUserPayload> AuthenticateAsync(String emailAddress, String password, String sysLang)
        {
            var input = new AuthUserInput
            {
                DeviceInformation = _deviceInformation,
                UserName = emailAddress,
                AuthKey = password,
                SysLang = sysLang
            };
            return await _httpClient.AuthenticateUserAsync(input);
        }

        public async Task<Boolean> IsAuthenticated()
        {
            // The predicate accepts any row, so the answer depends only on whether the McUser
            // table holds at least one entry.
            var user = await _repository.GetAsync<McUser>(x => true);
            return user != null;
        }

        public async Task<McUser> GetLoggedInUserAsync()
        {
            return await _repository.GetAsync<McUser>(x => true);
        }

        public async Task SignOutAsync()
        {
            // Empties every local table, not just the user, so any cached card data goes too and
            // IsAuthenticated reports false afterwards.
            await _repository.TruncateAllTablesAsync();
        }

        public async Task<ResendActivationMailPayload> ResendActivationMailAsync(String emailAddress, String sysLang)
        {
            var input = new ResendActivationMailInput
            {
                DeviceInformation = _deviceInformation,
                EmailAddress = emailAddress,
                SysLang = sysLang
            };

            return await _httpClient.ResendActivationMailAsync(input);
        }

        public async Task<ResetPasswordPayload> ResetPasswordRequestAsync(string emailAddress, string sysLang)
        {
            // SysLang is taken from the current UI culture's two-letter name, for example "de",
            // while the sysLang argument is not read.
            var input = new ResetPasswordInput
                        {
                            DeviceInformation = _deviceInformation,
                            EmailAddress = emailAddress,
                            SysLang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName
                        };

            return await _httpClient.ResetPasswordRequestAsync(input);
        }

        public async Task<CreateUserPayload> CreateUserAsync(Int32 gender, String authKey,
            String emailAddress, String firstName, String lastName, String sysLang)
        {
            // Newsletter is always false for new accounts, and the gender number is passed through
            // as GenderType without any check.
            var input = new CreateUserInput
            {
                DeviceInformation = _deviceInformation,
                AuthKey = authKey,
                EmailAddress = emailAddress,
                FirstName = firstName,
                LastName = lastName,
                GenderType = gender,
                SysLang = sysLang,
                Newsletter = false
            };
            return await _httpClient.CreateUserAsync(input);
        }
    }
}

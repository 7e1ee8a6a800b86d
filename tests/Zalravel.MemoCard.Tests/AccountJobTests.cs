/*
 * Each test starts an AppSession, optionally from a seed file, feeds it scripted input lines ("tap
 * n", "type n text", "pick n item", "yes" or "no", "menu", "go n") and checks the screen text it
 * gets back. Each session is disposed asynchronously at the end of its test. A later RunAsync on
 * the same session, even with no input, returns the screen as the app now shows it, which is how
 * the tests check what persisted.
 */
using System.Threading.Tasks;
using Xunit;

namespace Zalravel.MemoCard.Tests
{
    /// <summary>
    /// The account jobs run from the start in the stand-in head against the service stand-in: log
    /// in, resend the activation mail, register, reset a password, sign out, and the not-logged-in
    /// panel's buttons.
    /// </summary>
    public class AccountJobTests
    {
        [Fact]
        public async Task LogIn_ChecksTheFields_ShowsTheServiceRefusal_ThenOpensTheOwnCardSets()
        {
            await using var session = await AppSession.StartAsync();

            // The first "tap 4" opens the login page and the second one, with both fields empty,
            // gives the missing-entry message. The short address gives the format error, and the
            // wrong password gives the service refusal before the last login succeeds.
            var screen = await session.RunAsync("tap 4", "tap 4", "type 1 ada@example", "type 1 ada@example.org",
                "type 2 wrong", "tap 4", "type 2 secret1", "tap 4");

            Assert.Contains("Please enter email address and password", screen);
            Assert.Contains("Invalid email address", screen);
            Assert.Contains("[alert] The Email/Password that you've entered doesn't match any account.: The e-mail address or the password is wrong.", screen);
            // Slicing from the last Local Card Sets header makes the check apply to the screen
            // after the successful login, not to earlier output. The header text has two spaces
            // and must match exactly.
            Assert.Contains("Capitals of Europe", screen[screen.LastIndexOf("== Local  Card Sets ==")..]);
            // The user is stored: the next start opens the own card sets at once.
            Assert.Contains("Capitals of Europe", await session.RunAsync());
        }

        [Fact]
        public async Task LogIn_NotActivated_OffersTheActivationMailAndResendsIt()
        {
            await using var session = await AppSession.StartAsync();

            // The closing "yes" accepts the confirm that offers to resend the activation mail,
            // which leads to the toast.
            var screen = await session.RunAsync("tap 4", "type 1 bob@example.org", "type 2 secret2", "tap 4", "yes");

            Assert.Contains("[confirm] The Email/Password that you've entered doesn't match any account.: The account bob@example.org is not activated yet.", screen);
            Assert.Contains("[toast] The mail was sent again. Please check your mailbox.", screen);
        }

        [Fact]
        public async Task Register_FromTheNotLoggedInPanel_CreatesTheAccountAndReturnsToLogin()
        {
            await using var session = await AppSession.StartAsync();

            // "tap 5" on the not-logged-in panel opens registration and "tap 7" submits it. The
            // new account is then tried at login, and the final "no" declines the resend offer.
            var screen = await session.RunAsync("tap 5", "tap 7", "pick 1 Female", "type 2 Dee", "type 3 Doe",
                "type 4 dee@example.org", "type 5 secret4", "tap 7",
                "type 1 dee@example.org", "type 2 secret4", "tap 4", "no");

            Assert.Contains("== Create a new account ==", screen);
            // The picked gender clears its missing-entry message at once.
            Assert.Contains("[1] Female of Male | Female\n[2] Firstname: \n", screen);
            Assert.Contains("[alert] Information: An activation mail was sent to dee@example.org.", screen);
            Assert.Contains("[confirm] The Email/Password that you've entered doesn't match any account.: The account dee@example.org is not activated yet.", screen);
        }

        [Fact]
        public async Task ForgotPassword_SendsTheRequest_ShowsTheToastAndGoesBack()
        {
            await using var session = await AppSession.StartAsync();

            // "tap 3" on the login page opens the reset form and "tap 2" sends it. The login after
            // that uses the old password on purpose.
            var screen = await session.RunAsync("tap 4", "tap 3", "type 1 cy@example", "type 1 cy@example.org", "tap 2",
                "type 1 cy@example.org", "type 2 secret3", "tap 4");

            Assert.Contains("Invalid email address", screen);
            Assert.Contains("[toast] A reset email has been sent to the given address.", screen);
            // The line right after the toast must start with the login header, which shows that
            // the reset form closed by itself.
            Assert.StartsWith("== Log in ==", screen[screen.IndexOf("[toast]")..].Split('\n')[1]);
            // The service replaced the password.
            Assert.Contains("The e-mail address or the password is wrong.", screen);
        }

        [Fact]
        public async Task SignOut_ClearsTheUserAndTheTenantHeader_AndShowsTheLogin()
        {
            // The seed file sets up the account data this test needs.
            await using var session = await AppSession.StartAsync("Account.seed.json");

            var screen = await session.RunAsync("tap 4", "type 1 fen@example.org", "type 2 secret4", "tap 4", "menu", "go 5", "menu");

            // The FenmeTor tenant denies public and new card sets until the sign-out.
            var signedIn = screen[screen.IndexOf("> menu")..screen.IndexOf("> go 5")];
            Assert.DoesNotContain("Public Card Sets", signedIn);
            Assert.Contains("Log out", signedIn);
            var signedOut = screen[screen.IndexOf("> go 5")..];
            Assert.Contains("== Log in ==", signedOut);
            Assert.Contains("Public Card Sets", signedOut);
            // A run with no input shows the start screen, so the sign-out persisted.
            Assert.Contains("Not logged in", await session.RunAsync());
        }

        [Fact]
        public async Task NotLoggedInPanel_OpensTheLoginAndThePublicCardSets()
        {
            await using var session = await AppSession.StartAsync();

            Assert.Contains("== Log in ==", await session.RunAsync("tap 4"));
            Assert.Contains("== Public Cardsets ==", await session.RunAsync("tap 6"));
        }

        [Fact]
        public async Task ServiceRefusals_ShowTheServiceMessage()
        {
            await using var session = await AppSession.StartAsync();

            // The script meets two refusals: first a reset for an address with no account, then a
            // registration for an address that already has one.
            var screen = await session.RunAsync("tap 4", "tap 3", "type 1 nobody@example.org", "tap 2", "tap 3",
                "tap 5", "pick 1 Male", "type 2 Ada", "type 3 Lovelace", "type 4 ada@example.org", "type 5 x", "tap 7");

            Assert.Contains("[alert] Information: No account is registered for nobody@example.org.", screen);
            Assert.Contains("[alert] Information: An account for ada@example.org exists already.", screen);
        }
    }
}

/*
 * Opens the menu in a fresh session and checks that both the not-logged-in panel's entry and the
 * flyout's Log in item appear.
 */
using System.Threading.Tasks;
using Xunit;

namespace Zalravel.MemoCard.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task StartShowsTheNotLoggedInPanelAndTheFlyout()
        {
            await using var session = await AppSession.StartAsync();

            var screen = await session.RunAsync("menu");

            Assert.Contains("(Log in)", screen);
            Assert.Contains("] Log in", screen);
        }
    }
}

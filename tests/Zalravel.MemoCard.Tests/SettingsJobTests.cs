using System.Threading.Tasks;
using Xunit;
using static Zalravel.MemoCard.Tests.AppSession;

namespace Zalravel.MemoCard.Tests
{
    /// <summary>
    /// App settings, learn settings and About, run in the stand-in head from the start; a second
    /// RunAsync is the app's next start.
    /// </summary>
    public class SettingsJobTests
    {
        [Fact]
        public async Task AppSettings_ThemeAndLanguageApplyAtOnce_AndAreKeptForTheNextStart()
        {
            await using var session = await AppSession.StartAsync("Settings.seed.json");
            // A FenmeTor user: dark, then German; the language change must not write back the old theme.
            var screen = await session.RunAsync("tap 4", "type 1 fen@example.org", "type 2 secret5", "tap 4",
                "menu", "go 3", "tap 6", "pick 7 German", "tap 8");

            Assert.Contains("[7] Deutsch of Deutsch | Englisch | Französisch | Italienisch", screen);
            Assert.Contains("[browser] https://www.instagram.com/example-account/", screen);

            screen = await session.RunAsync("menu", "go 3", "menu", "go 5");

            Assert.Contains("[1] Lokale Kartensätze", screen);
            Assert.Contains("[6] [x] dunkel", screen);
            Assert.Contains("[7] Deutsch of Deutsch | Englisch | Französisch | Italienisch", screen);
            // The About page shows the FenmeTor logo instead of the MemoCard one for a FenmeTor theme.
            Assert.Contains("Version 4.0.1", screen);
            Assert.DoesNotContain("MEMOCARD", screen);
        }

        [Fact]
        public async Task LearnSettings_AreSavedWithTheDirectionCheck_AndANewSessionStartsFromThem()
        {
            await using var session = await AppSession.StartAsync();
            var screen = await session.RunAsync([.. LogInAda, "menu", "go 5", "pick 7 Yes", "pick 6 Answer first", "pick 5 Original", "tap 4"]);

            Assert.Contains("[toast] Antwort schreiben", screen);

            screen = await session.RunAsync("menu", "go 5", "menu", "go 1", "tap 13", "tap 4", "tap 12");

            Assert.Contains("[4] [x]", screen);
            Assert.Contains("[5] Original of", screen);
            Assert.Contains("[6] Answer first of", screen);
            Assert.Contains("[7] No of", screen);
            // Answer first: the session opens with the back of the first card.
            Assert.Matches(@"0 / 2\s+Paris\s+\[5\] \(Skip\)", screen);
        }

        [Fact]
        public async Task LearnSettings_WriteModeOn_TurnsTheDirectionBackToQuestionFirst()
        {
            await using var session = await AppSession.StartAsync();
            var screen = await session.RunAsync([.. LogInAda, "menu", "go 5", "pick 6 Answer first", "pick 7 Yes"]);

            Assert.Contains("[toast] Antwort schreiben", screen);
            Assert.EndsWith("[6] Question first of Question first | Answer first | Mischen\nWrite answer?\n[7] Yes of Yes | No\n", screen.Replace("\r", ""));
        }

        [Fact]
        public async Task About_ShowsNameAndVersion_AndOpensTheTermsInTheChosenLanguage()
        {
            await using var session = await AppSession.StartAsync();
            var screen = await session.RunAsync("menu", "go 5", "pick 7 Italian", "menu", "go 7", "tap 4");

            Assert.Contains("MEMOCARD", screen);
            Assert.Contains("Version 4.0.1", screen);
            Assert.Contains("[browser] https://www.studycards.example/it/About/Overview/ShowAGB", screen);
        }
    }
}

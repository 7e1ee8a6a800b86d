/*
 * Browses public card sets seeded from PublicCardSets.seed.json: paging by scrolling, searching,
 * recovering from failing service calls, viewing a set's detail and copying sets into the own
 * list, with guests asked to log in first. SetsShownAfter pulls the set names out of the last
 * screen a command produced, so facts compare lists of names instead of whole screens.
 * session.Fail is set before a RunAsync so that PublicCardSet calls made during it fail.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Zalravel.MemoCard.Tests.AppSession;

namespace Zalravel.MemoCard.Tests
{
    /// <summary>
    /// J9-J10 in the stand-in head, against PublicCardSets.seed.json: Dee's 25 public sets
    /// "Birds 01".."Birds 25" (and one private), ada@example.org with no sets.
    /// </summary>
    public class PublicCardSetJobTests
    {
        /// <summary>
        /// The set names of the last screen the command showed.
        /// </summary>
        private static string[] SetsShownAfter(string screen, string command)
        {
            // Captures each "Birds NN" between "] " and " |", so "[3] Birds 07 | ..." yields
            // "Birds 07", in screen order.
            return Regex.Matches(After(screen, command, -1), @"\] (Birds \d+) \|").Select(x => x.Groups[1].Value).ToArray();
        }

        [Fact]
        public async Task BrowsingPagesThroughEverySetOnceAndSearchNarrowsOrEmpties()
        {
            await using var session = await AppSession.StartAsync("PublicCardSets.seed.json");

            var screen = await session.RunAsync("tap 2", "scroll 6", "scroll 6", "type 4 Birds 1", "type 4 zebra");

            // After the last scroll all 25 sets are listed once each, Birds 01 to Birds 25, so
            // paging neither skips nor repeats.
            Assert.Equal(Enumerable.Range(1, 25).Select(i => $"Birds {i:00}"), SetsShownAfter(screen, "scroll 6"));
            Assert.Contains("[toast] No more cardset found in selected category", screen);
            // "Birds 1" matches only Birds 10 to Birds 19, ten sets.
            Assert.Equal(Enumerable.Range(10, 10).Select(i => $"Birds {i}"), SetsShownAfter(screen, "type 4 Birds 1"));
            Assert.Contains("[toast] No more cardset found searching for 'Birds 1'.", screen);
            Assert.Contains("No cardset found searching for 'zebra'", screen);
        }

        [Fact]
        public async Task AFailingServiceShowsTheErrorAndTryAgainLoadsWithTheSearch()
        {
            await using var session = await AppSession.StartAsync("PublicCardSets.seed.json");
            session.Fail("PublicCardSet", 1);

            var screen = await session.RunAsync("tap 2", "tap 4");
            // The first page comes (the start's load and the search box's), the next one fails
            // while scrolling.
            session.Fail("PublicCardSet", 1, 2);
            var scrolled = await session.RunAsync("tap 2", "scroll 6", "tap 4");

            Assert.Contains("[4] (Try again)", screen);
            // The session echoes each command prefixed with "> ", so this cuts the screen from the
            // try-again tap on.
            var retried = screen.Substring(screen.IndexOf("> tap 4"));
            Assert.Contains("[4] Search for: ", retried);
            Assert.Contains("] Birds 01 |", retried);
            Assert.Contains("[4] (Try again)", After(scrolled, "scroll 6"));
            // A failing page while scrolling offers try again instead of showing an error.
            Assert.DoesNotContain("[error]", scrolled);
            Assert.Contains("] Birds 01 |", After(scrolled, "tap 4"));
        }

        [Fact]
        public async Task ASetIsShownAndCopiedFromItsRowAndItsDetailIntoTheOwnList()
        {
            await using var session = await AppSession.StartAsync("PublicCardSets.seed.json");

            var screen = await session.RunAsync(LogInAda.Concat(new[] { "tap 3", "tap 12", "tap 8", "tap 9", "tap 4", "back", "tap 1" }).ToArray());

            var detail = screen.Substring(screen.IndexOf("> tap 8"));
            // The detail view shows the tabs, with the public tab marked, then the set's name and
            // description.
            Assert.Contains("== Detailview ==\n[1] tab: Local  Card Sets\n[2] tab: Public Card Sets *\n[3] tab: New Local Card Set\nBirds 01\nBirds of the garden\n", detail);
            Assert.Contains("| Robin |", detail);
            Assert.Contains("| Blackbird Owl |", detail);
            // One toast comes from copying on the row, the other from copying in the detail view.
            Assert.Equal(2, Regex.Matches(screen, @"\[toast\] Saved in your local folder").Count);
            // The own list then holds both copied sets.
            Assert.Equal(new[] { "Birds 01", "Birds 02" }, SetsShownAfter(screen, "tap 1"));
        }

        [Fact]
        public async Task AGuestWhoCopiesIsAskedToLogIn()
        {
            await using var session = await AppSession.StartAsync("PublicCardSets.seed.json");

            var screen = await session.RunAsync("tap 2", "tap 9", "no", "tap 8", "tap 4", "yes");

            // A guest is asked twice, once on the row and once in the detail view.
            Assert.Equal(2, Regex.Matches(screen, @"\[confirm\] Not signed in: ").Count);
            // The text before the last "Hello!" ends with the login screen, so confirming with
            // "yes" opens Log in.
            Assert.EndsWith("== Log in ==", screen.Substring(0, screen.LastIndexOf("\nHello!")));
            Assert.DoesNotContain("Saved in your local folder", screen);
        }
    }
}

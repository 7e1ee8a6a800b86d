/*
 * Drives the app through AppSession, which starts from an optional seed file and runs text
 * commands such as "tap N", "pick N Name", "type N text", "refresh N", "yes", "no" and "quit",
 * returning the screen text they produce. Most facts log in first with the LogInAda commands and
 * then check the screen after a given command with After. Further RunAsync calls continue the same
 * session, and "quit" gives what the next start shows. The sync fact changes data on the service
 * with direct HTTP calls to ServiceUrl, so only a sync can bring those changes into the app.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using static Zalravel.MemoCard.Tests.AppSession;

namespace Zalravel.MemoCard.Tests
{
    /// <summary>
    /// The own card sets as a user works with them in the stand-in head: the list and its folders,
    /// sort and search, sync, delete and the last learned sets.
    /// </summary>
    public class PrivateCardSetJobTests
    {
        /// <summary>
        /// Prepends the login commands, so the given commands run as the logged-in user.
        /// </summary>
        private static string[] LoginThen(params string[] commands) => LogInAda.Concat(commands).ToArray();

        /// <summary>
        /// Checks each neighbouring pair by first occurrence with IndexOf: for A, B, C it tests A
        /// before B and B before C. A missing later name gives -1 and fails, while a missing
        /// earlier name gives -1 and passes against any name that is found.
        /// </summary>
        private static void AssertOrder(string shown, params string[] names)
        {
            for (var i = 1; i < names.Length; i++)
                Assert.True(shown.IndexOf(names[i - 1], StringComparison.Ordinal) < shown.IndexOf(names[i], StringComparison.Ordinal),
                            $"{names[i - 1]} before {names[i]}: {shown}");
        }

        [Fact]
        public async Task List_SyncsOnFirstLoad_ShowsFolders_SearchesAndKeepsTheSort()
        {
            await using var session = await AppSession.StartAsync("CardSets.seed.json");

            var screen = await session.RunAsync(LoginThen("pick 5 Languages", "pick 5 All", "tap 8", "type 5 verb", "tap 6", "tap 6"));

            // The screen after the last "tap 4", before the sort is changed, lists the sets by
            // name after the folder header.
            AssertOrder(After(screen, "tap 4", -1), "All of All | Languages", "Capitals of Europe", "French Words", "Spanish Verbs");
            Assert.Contains("1 Flashcards", After(screen, "tap 4", -1));
            Assert.DoesNotContain("Capitals of Europe", After(screen, "pick 5 Languages"));
            // Picking the folder narrows the list to its two sets, picking All shows all three,
            // and typing "verb" filters to one.
            Assert.Contains("list: 2 of 2", After(screen, "pick 5 Languages"));
            Assert.Contains("list: 3 of 3", After(screen, "pick 5 All"));
            Assert.Contains("list: 1 of 1", After(screen, "type 5 verb"));
            Assert.Contains("Spanish Verbs", After(screen, "type 5 verb"));
            // Closing the search clears its term, so the sorted list has all sets again.
            Assert.Contains("(Search)", After(screen, "tap 6", -1));
            // After the second "tap 6" the list runs newest first.
            AssertOrder(After(screen, "tap 6", -1), "list: 3 of 3", "Spanish Verbs", "Capitals of Europe", "French Words");

            // The newest sort chosen last is what the next start shows.
            var next = await session.RunAsync("quit");
            AssertOrder(next, "Spanish Verbs", "Capitals of Europe", "French Words");
        }

        [Fact]
        public async Task Sync_FromTheToolbarAndByPull_ShowsWhatChangedOnTheService()
        {
            await using var session = await AppSession.StartAsync();
            using var http = new HttpClient();
            // ServiceUrl is a format string whose placeholder takes the language.
            var cardSetUri = string.Format(session.ServiceUrl, "en") + "CardSet";
            await session.RunAsync(LogInAda);

            // The set is added on the service directly, so it reaches the app only through a sync.
            var add = new HttpRequestMessage(HttpMethod.Post, cardSetUri)
            {
                Content = new StringContent("{\"CardSetName\":\"Birds\",\"MainCategory\":12,\"SubCategory\":14}", Encoding.UTF8, "application/json")
            };
            add.Headers.Add("UserId", "6f1c2d3e-0000-4000-8000-000000000001");
            var added = await (await http.SendAsync(add)).Content.ReadAsStringAsync();
            // "tap 1" must run a sync: the set added on the service now shows, giving two sets.
            var synced = await session.RunAsync("tap 1");
            Assert.Contains("list: 2 of 2", After(synced, "tap 1"));
            Assert.Contains("Birds", After(synced, "tap 1"));

            // The second id is the 36-character span at offset 14 of the add response, the length
            // of a hyphenated Guid, used as the new set's id.
            foreach (var cardSetId in new[] { "6f1c2d3e-0000-4000-8000-0000000000c1", added.Substring(14, 36) })
            {
                var delete = new HttpRequestMessage(HttpMethod.Delete, cardSetUri);
                delete.Headers.Add("UserId", "6f1c2d3e-0000-4000-8000-000000000001");
                delete.Headers.Add("CardSetId", cardSetId);
                await http.SendAsync(delete);
            }
            // After both deletes, a pull refresh finds no own set, so Birds is gone as well.
            var pulled = await session.RunAsync("refresh 9");
            Assert.Contains("No own cardsets found", After(pulled, "refresh 9"));
            Assert.DoesNotContain("Birds", After(pulled, "refresh 9"));
        }

        [Fact]
        public async Task Delete_AfterTheConfirm_RemovesTheSetHereAndOnTheService()
        {
            await using var session = await AppSession.StartAsync();

            // The first delete is declined with "no", which keeps the set; the second is confirmed
            // with "yes".
            var screen = await session.RunAsync(LoginThen("tap 11", "tap 13", "no", "tap 13", "yes"));

            Assert.Contains("[confirm] Delete Cardset", After(screen, "tap 13"));
            Assert.Contains("Capitals of Europe", After(screen, "no"));
            Assert.Contains("[toast] Cardset has been deleted", After(screen, "yes"));
            Assert.Contains("list: 0 of 0", After(screen, "yes"));
            // The next start syncs into an empty database and finds nothing on the service.
            Assert.Contains("No own cardsets found", await session.RunAsync("quit"));
        }

        [Fact]
        public async Task LastLearned_ListsTheStartedSet_AndContinuesWhereLearningStopped()
        {
            await using var session = await AppSession.StartAsync();
            // Start, simple mode, original order, Go!, skip the first card.
            await session.RunAsync(LoginThen("tap 13", "tap 4", "tap 5", "tap 12", "tap 5"));

            // "tap 6" opens the last learned tab, and "tap 8" continues the started set.
            var screen = await session.RunAsync("tap 6", "tap 8");

            Assert.Contains("tab: Last learned *", After(screen, "tap 6"));
            Assert.Contains("Capitals of Europe | Allgemeinbildung | 2 Flashcards | [8] (Continue)", After(screen, "tap 6"));
            // Learning resumes at the first of two cards, the one skipped before.
            Assert.Contains("1 / 2", After(screen, "tap 8"));
            Assert.Contains("Capital of Italy?", After(screen, "tap 8"));
        }
    }
}

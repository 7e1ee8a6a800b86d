using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using Xunit;
using static Zalravel.MemoCard.Tests.AppSession;
using Zalravel.MemoCard.Contracts.DataTable;

namespace Zalravel.MemoCard.Tests
{
    /// <summary>
    /// J14-J18 in the stand-in head: ada's "Capitals of Europe" (France/Paris as a text card, then
    /// "Capital of Italy?" with Rome and Milan), started from its Start button with the original
    /// order; a second RunAsync is the app's next start.
    /// </summary>
    public class LearnJobTests
    {
        /// <summary>
        /// Start, the mode's button on SelectLearnModePage (4 simple, 5 system, 6 exam), original
        /// order, the given commands (e.g. a direction) and Go.
        /// </summary>
        private static string[] Start(int mode, params string[] settings) =>
            LogInAda.Concat(new[] { "tap 13", $"tap {mode}", "tap 5" }).Concat(settings).Append("tap 12").ToArray();

        [Fact]
        public async Task SimpleMode_CountsTheAnswers_AndTheResultPageRestartsOnlySkippedThenEnds()
        {
            await using var session = await AppSession.StartAsync();

            // France: reveal, wrong; Italy: skip; only the skipped: tick Rome, check, next; end.
            var screen = await session.RunAsync([.. Start(4), "tap 6", "tap 6", "tap 10", "tap 6", "tap 7", "tap 11", "tap 10", "tap 7"]);

            Assert.Contains("2 Flashcards\nSimple flashcards", screen);
            Assert.Contains("Number of questions (2)", screen);
            Assert.Contains("Correct 0\nWrong 0\nSkipped 0\n0 / 2\nFrance\n", After(screen, "tap 12"));
            var result = After(screen, "tap 10");
            Assert.Contains("Correct 0\nWrong 1\nSkipped 1\n2 / 2\n", result);
            Assert.Contains("chart: Correct 0 | Wrong 1 | Skipped 1", result);
            Assert.Contains("[6] (But first you should answer the skipped question.", result);
            Assert.Contains("[7] (But first you should answer the wrong questions(again).", result);
            Assert.Contains("0 / 1\nCapital of Italy?\n[5] list: 2 of 2\n[6] [7] [ ] | Rome", After(screen, "tap 6", 3));
            Assert.Contains("[6] [7] [x] | Rome", After(screen, "tap 11"));
            Assert.Contains("chart: Correct 1 | Wrong 0 | Skipped 0", After(screen, "tap 10", 2));
            Assert.StartsWith("> tap 7\n== Local  Card Sets ==", After(screen, "tap 7", 2));
        }

        [Fact]
        public async Task ExamMode_AnswerFirst_ShowsTheBackAndTheTickedAnswers_AndRestartsAll()
        {
            await using var session = await AppSession.StartAsync();

            // Answer first; Paris: reveal, right; the ticked answers: reveal, wrong; restart all
            // and the same pass again.
            var screen = await session.RunAsync([.. Start(6, "tap 8"), "tap 6", "tap 7", "tap 11", "tap 6", "tap 7", "tap 6", "tap 7", "tap 11", "tap 6"]);

            Assert.Contains("0 / 2\nParis\n[5] (Skip)", After(screen, "tap 12"));
            Assert.Contains("0 / 2\nFrance\n", After(screen, "tap 6", 2));
            Assert.Contains("1 / 2\n[5] list: 2 of 2\n[6] [7] [x] | Rome\n[8] [9] [ ] | Milan\n[10] (Skip)\n[11] (Reveal answer)", After(screen, "tap 7"));
            Assert.Contains("Capital of Italy?\n[5] (\\uf2f9)\n[6] (Wrong)", After(screen, "tap 11"));
            Assert.Contains("chart: Correct 1 | Wrong 1 | Skipped 0", After(screen, "tap 6", 3));
            Assert.Contains("Correct 0\nWrong 0\nSkipped 0\n0 / 2\nParis", After(screen, "tap 7", 2));

            // Both whole passes are in the learn history.
            var connection = new SQLiteAsyncConnection(Path.Combine(session.DataHome, "memocardV2.db3"));
            Assert.Equal(new[] { 1, 1 }, (await connection.Table<LearnResult>().ToListAsync()).Select(x => x.Result));
            await connection.CloseAsync();
        }

        [Fact]
        public async Task SystemMode_RaisesTheLevel_KeepsLevelsWithTheServiceOrDirty_AndRestartsAfterTheConfirm()
        {
            await using var session = await AppSession.StartAsync();
            // The service is down for France's level.
            session.Fail("UpdateCardLevel", 1);

            // France: reveal, right; Italy: tick Rome, check, next; the toolbar's restart: no, then yes.
            var screen = await session.RunAsync([.. Start(5), "tap 6", "tap 7", "tap 7", "tap 11", "tap 10", "tap 1", "no", "tap 1", "yes"]);

            Assert.Contains("Tray 5 - Your cards you've learned at best!\nFrance\nfrom tray1", After(screen, "tap 12"));
            var nextLevel = After(screen, "tap 10");
            Assert.Contains("[alert] Congratulations!: We hope you like Learning With flashcards", nextLevel);
            Assert.Contains("France\nfrom tray2", nextLevel);
            Assert.Contains("[confirm] Questions finished:", After(screen, "tap 1"));
            Assert.Contains("France\nfrom tray2", After(screen, "no"));
            Assert.Contains("[confirm] Questions finished:", After(screen, "tap 1", 2));
            Assert.Contains("France\nfrom tray1", After(screen, "yes"));

            var connection = new SQLiteAsyncConnection(Path.Combine(session.DataHome, "memocardV2.db3"));
            var cards = await connection.Table<Card>().OrderBy(x => x.OrderIndex).ToListAsync();
            Assert.Equal(new[] { (1, true), (1, false) }, cards.Select(x => (x.CardLevel, x.IsDirty)));

            // The next start's sync hands the dirty level on.
            await session.RunAsync();
            Assert.All(await connection.Table<Card>().ToListAsync(), x => Assert.False(x.IsDirty));
            await connection.CloseAsync();
        }

        [Fact]
        public async Task Continue_ResumesTheStoredRound_FromTheSetsListAndFromLastLearned()
        {
            await using var session = await AppSession.StartAsync();
            // The set is renamed first, to a name that holds characters of a query.
            await session.RunAsync([.. LogInAda, "tap 11", "tap 12", "type 7 Capitals & Rivers + 100%", "tap 14"]);
            var started = await session.RunAsync([.. Start(4).Skip(LogInAda.Length), "tap 6", "tap 7"]);

            // The list now has the "Last learned" tab, so the set's Continue is 14.
            var screen = await session.RunAsync("tap 14", "back", "tap 6", "tap 8");

            Assert.Contains("== Capitals & Rivers + 100% ==", After(started, "tap 12"));
            Assert.Contains("== Capitals & Rivers + 100% ==", After(screen, "tap 14"));
            Assert.Contains("Correct 1\nWrong 0\nSkipped 0\n1 / 2\nCapital of Italy?", After(screen, "tap 14"));
            Assert.Contains("== Last learned ==", After(screen, "tap 6"));
            Assert.Contains("== Capitals & Rivers + 100% ==", After(screen, "tap 8"));
            Assert.Contains("Correct 1\nWrong 0\nSkipped 0\n1 / 2\nCapital of Italy?", After(screen, "tap 8"));
        }
    }
}

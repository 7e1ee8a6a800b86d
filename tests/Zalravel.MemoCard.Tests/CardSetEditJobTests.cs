using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Zalravel.MemoCard.Tests.AppSession;

namespace Zalravel.MemoCard.Tests
{
    /// <summary>
    /// J11-J13 in the stand-in head against ServiceStandIn.seed.json: ada's set "Capitals of Europe"
    /// (France/Paris, and "Capital of Italy?" with Rome and Milan).
    /// </summary>
    public class CardSetEditJobTests
    {
        /// <summary>
        /// Id of the seeded set. Each post command carries it twice: inside the editor's JSON and
        /// again as the trailing argument.
        /// </summary>
        private const string CardSetId = "6f1c2d3e-0000-4000-8000-0000000000c1";

        /// <summary>
        /// The item menu of ada's only set, its edit page, and then its cards tab.
        /// </summary>
        private static readonly string[] CardsTab = { "tap 11", "tap 12", "tap 5" };

        /// <summary>
        /// The side and text each card of the shown list shows, e.g. "Front France".
        /// </summary>
        private static string[] Cards(string shown) =>
            Regex.Matches(shown, @"\((Front|Back)\) \| ([^|]*) \|").Select(x => x.Groups[1].Value + " " + x.Groups[2].Value).ToArray();

        [Fact]
        public async Task ACardSetCreatedFromTheFlyoutIsStoredAndOpensItsCardsTab()
        {
            // Fail is called before the run, so the first CardSet call of the session is refused
            // and every later one passes.
            await using var session = await AppSession.StartAsync();
            // The service refuses the first add.
            session.Fail("CardSet", 1);

            // Each pick and type fills one field of the create page. These exact values are what
            // the restart below must show again, so a change here needs the asserts changed too.
            var screen = await session.RunAsync(LogInAda.Concat(new[] { "go 3", "pick 4 Languages", "type 5 Trees",
                "type 7 Leaves and bark", "pick 8 Science & Technology", "pick 9 Biology", "pick 10 German", "tap 12", "tap 15", "tap 15" }).ToArray());
            // This is a new app start on the same data folder, so the page reached by tap 16 has
            // to read the set from storage.
            var next = await session.RunAsync("tap 15", "tap 16");

            // After takes the first tap 15. That save met the 503, so the alert appears and the
            // create page stays open with its fields.
            var failed = After(screen, "tap 15");
            Assert.Contains("[alert] ", failed);
            Assert.Contains("== Create Card Set ==", failed);
            // The second tap 15 is the retry, which passes because Fail allowed only one refusal.
            // It adds the set and opens its empty cards list.
            Assert.Contains("[toast] Added new Card Set", After(screen, "tap 15", 2));
            Assert.Contains("No cards found\nMaintain a new card to gain knowledge.\n[9] list: 0 of 0", After(screen, "tap 15", 2));
            // Every picked and typed value must come back from storage, along with the set's
            // public note.
            var stored = After(next, "tap 16");
            Assert.Contains("[6] Languages of ", stored);
            Assert.Contains("[7] : Trees\nDescription\n[8] : Leaves and bark\n", stored);
            Assert.Contains("[9] Science & Technology of ", stored);
            Assert.Contains("[10] Biology of ", stored);
            Assert.Contains("[11] German of ", stored);
            Assert.Contains("Public Cardset - All users see this cardset.", stored);
        }

        [Fact]
        public async Task EditingACardSetShowsItsValuesAndSavesTheChanges()
        {
            await using var session = await AppSession.StartAsync();

            // A look at the public tab in between keeps the set being edited.
            var screen = await session.RunAsync(LogInAda.Concat(new[] { "tap 11", "tap 12", "tap 2", "tap 1", "type 7 Capitals of the EU", "tap 12", "tap 14" }).ToArray());
            // This is the next start, reopening the same item menu and edit page, so the list and
            // the form show what the save stored.
            var next = await session.RunAsync("tap 11", "tap 12");

            // The first tap 12 is the edit page before anything is typed, so it holds the seeded
            // name and description.
            Assert.Contains("[7] : Capitals of Europe\nDescription\n[8] : Countries and their capitals\n", After(screen, "tap 12"));
            // The order is tap 2, tap 1, then type 7, so coming back from the public tab must
            // still show the seeded name. The absent alert shows the page kept the set it was
            // editing.
            Assert.Contains("[7] : Capitals of Europe\n", After(screen, "tap 1"));
            Assert.DoesNotContain("[alert]", After(screen, "tap 1"));
            Assert.Contains("[toast] Changed card has been saved", After(screen, "tap 14"));
            // This is checked on the whole second run, so the renamed set must already appear in
            // the set list.
            Assert.Contains("[10] Capitals of the EU |", next);
            var stored = After(next, "tap 12");
            Assert.Contains("[7] : Capitals of the EU\n", stored);
            // Renaming alone leaves the set private.
            Assert.Contains("Private Cardset - Visible only for the author.", stored);
        }

        [Fact]
        public async Task TheCardsTabFlipsSearchesSortsNewestFirstAndDeletes()
        {
            await using var session = await AppSession.StartAsync();

            // The order matters: flip, sort, search, search, search again, delete from the search
            // result, confirm, then search for a missing term. Each After picks its first match,
            // so the repeated "type 6 ital" is read at its first occurrence.
            var screen = await session.RunAsync(LogInAda.Concat(CardsTab).Concat(new[] { "tap 13", "tap 7", "type 6 ital", "type 6 ?", "type 6 ital", "tap 11", "yes", "type 6 volga" }).ToArray());
            var next = await session.RunAsync(CardsTab);

            // The seeded order, both cards on their front side.
            Assert.Equal(new[] { "Front France", "Front Capital of Italy?" }, Cards(After(screen, "tap 5")));
            // Flipping turns only France to its back, Paris.
            Assert.Equal(new[] { "Back Paris", "Front Capital of Italy?" }, Cards(After(screen, "tap 13")));
            Assert.Equal(new[] { "Front Capital of Italy?", "Back Paris" }, Cards(After(screen, "tap 7")));
            // The search ignores case and prints each hit as a separate piece, so "ital" splits
            // "Capital of Italy?" into "Cap ital of Ital y?". France has no hit and drops out.
            Assert.Equal(new[] { "Front Cap ital of Ital y?" }, Cards(After(screen, "type 6 ital")));
            // The "?" is matched as a plain character and set apart as its own piece.
            Assert.Equal(new[] { "Front Capital of Italy ?" }, Cards(After(screen, "type 6 ?")));
            Assert.Contains("[toast] Card has been deleted", screen);
            // The confirmed delete removes the Italy card, leaving only France, shown on its
            // front.
            Assert.Equal(new[] { "Front France" }, Cards(After(screen, "yes")));
            Assert.Contains("No cards found by 'volga'.", After(screen, "type 6 volga"));
            // After a restart the delete has stuck.
            Assert.Equal(new[] { "Front France" }, Cards(After(next, "tap 5")));
        }

        [Fact]
        public async Task TheCardEditorSavesNewAndChangedCardsAndCancelSavesNothing()
        {
            await using var session = await AppSession.StartAsync();

            // Each tap 8 opens the editor web view, and each post 4 hands it the editor's JSON and
            // the set id. ControlType 2 with CardAnswer entries gives a card with choices. The
            // third post carries the seeded France card's CardId with ModifyState 1, so it changes
            // that card instead of adding one.
            var screen = await session.RunAsync(LogInAda.Concat(CardsTab).Concat(new[]
            {
                "tap 8", $"post 4 {{\"CardSetId\":\"{CardSetId}\",\"FrontText\":\"Spain\",\"BackText\":\"Madrid\",\"ControlType\":1,\"Active\":true}} {CardSetId}",
                "tap 8", $"post 4 {{\"CardSetId\":\"{CardSetId}\",\"FrontText\":\"Capital of Spain?\",\"ControlType\":2,\"Active\":true,\"CardAnswer\":[{{\"AnswerText\":\"Madrid\",\"IsCorrect\":true}},{{\"AnswerText\":\"Barcelona\",\"IsCorrect\":false}}]}} {CardSetId}",
                "tap 12", $"post 4 {{\"CardId\":\"6f1c2d3e-0000-4000-8000-0000000000a1\",\"CardSetId\":\"{CardSetId}\",\"FrontText\":\"France\",\"BackText\":\"Paris on the Seine\",\"ControlType\":1,\"Active\":true,\"OrderIndex\":1,\"ModifyState\":1}} {CardSetId}",
                "tap 8", $"post 4 Cancel {CardSetId}"
            }).ToArray());
            var next = await session.RunAsync(CardsTab.Concat(new[] { "tap 13", "tap 25" }).ToArray());

            Assert.Contains("[4] web view: McCardEditor_en.html", After(screen, "tap 8"));
            // Three JSON posts give three toasts. The Cancel post adds none.
            Assert.Equal(3, screen.Split("[toast] Card has been saved").Length - 1);
            // Two seeded cards plus two new ones make 4 of 4, so Cancel stored nothing.
            Assert.Contains("[9] list: 4 of 4", After(screen, "post 4 Cancel"));
            // After a restart France shows its changed back, then the seeded Italy card, then the
            // two new cards. The choice card's back lists its answer texts.
            Assert.Equal(new[] { "Back Paris on the Seine", "Front Capital of Italy?", "Front Spain", "Back Madrid Barcelona" }, Cards(After(next, "tap 25")));
        }

        [Fact]
        public async Task WhenTheServiceFailsACardIsNeitherSavedNorDeleted()
        {
            await using var session = await AppSession.StartAsync();
            // The same new card is posted twice: once into the outage, once as the retry.
            var newCard = $"post 4 {{\"CardSetId\":\"{CardSetId}\",\"FrontText\":\"Spain\",\"BackText\":\"Madrid\",\"ControlType\":1}} {CardSetId}";

            // Only the first call to a path ending in /NewCard is refused.
            session.Fail("NewCard", 1);
            var saving = await session.RunAsync(LogInAda.Concat(CardsTab).Concat(new[] { "tap 8", newCard, newCard }).ToArray());
            // This replaces the earlier outage and catches paths ending in /Card, so the delete
            // confirmed by yes is refused.
            session.Fail("Card", 1);
            var deleting = await session.RunAsync(CardsTab.Concat(new[] { "tap 11", "yes" }).ToArray());

            // The first post meets the 503, so the editor stays open and shows an alert.
            Assert.Contains("[4] web view: McCardEditor_en.html", After(saving, "post 4"));
            Assert.Contains("[alert] ", After(saving, "post 4"));
            // The retry saves, giving two seeded cards plus one new card.
            Assert.Contains("[9] list: 3 of 3", After(saving, "post 4", 2));
            Assert.Contains("[alert] ", After(deleting, "yes"));
            // A refused delete leaves the list at three cards and shows no delete toast.
            Assert.Contains("[9] list: 3 of 3", After(deleting, "yes"));
            Assert.DoesNotContain("[toast] Card has been deleted", deleting);
        }
    }
}

// Stands in for the MemoCard service (the remote API that Core's MemoCardHttpClient calls): the
// host and its 18 endpoints under /api/{lang}/, speaking the client's Newtonsoft.Json format.
using Newtonsoft.Json;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Zalravel.MemoCard.Contracts.Models.CardSets;

namespace Zalravel.MemoCard.Server
{
    /// <summary>
    /// Starts empty, or with the accounts of the JSON file named by --seed; listens where --urls
    /// says (http://127.0.0.1:5080 when not given).
    /// </summary>
    public class Program
    {
        #region Function
        public static void Main(string[] args) => Build(args).Run();

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);

            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            // The mails and log entries it prints stay readable without a line for each request.
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);

            var app = builder.Build();
            var store = new MemoCardStore();
            var seedFile = builder.Configuration["seed"];

            if (!string.IsNullOrEmpty(seedFile))
                store.Seed(JsonConvert.DeserializeObject<List<Account>>(File.ReadAllText(seedFile)));

            MapEndpoints(app.MapGroup("/api/{lang}"), store);
            return app;
        }
        #endregion

        #region Private function
        private static void MapEndpoints(RouteGroupBuilder api, MemoCardStore store)
        {
            api.MapPost("/AuthUserApp", async (HttpRequest request) =>
                Json(store.Authenticate(await Read<AuthUserInput>(request))));
            api.MapPost("/CreateNewUser", async (HttpRequest request) =>
                Json(store.CreateUser(await Read<CreateUserInput>(request), ActivationBaseUrl(request))));
            api.MapPost("/ResendActivationMail", async (HttpRequest request) =>
                Json(store.ResendActivationMail(await Read<ResendActivationMailInput>(request), ActivationBaseUrl(request))));
            api.MapGet("/Activate/{key}", (string key) =>
                store.Activate(key) ? "The account is activated." : "This activation link is not valid.");
            api.MapPost("/PwRecovery", async (HttpRequest request) =>
                Json(store.ResetPassword(await Read<ResetPasswordInput>(request))));

            api.MapPost("/SynchAccount", async (HttpRequest request) =>
                Json(store.Synchronise(await Read<SyncAccountInput>(request))));

            api.MapPost("/CardSet", async (HttpRequest request) =>
                Json(store.AddCardSet(HeaderId(request, "UserId"), await Read<EditCardSet>(request))));
            api.MapPut("/CardSet", async (HttpRequest request) =>
                Json(store.UpdateCardSet(HeaderId(request, "UserId"), await Read<EditCardSet>(request))));
            api.MapDelete("/CardSet", (HttpRequest request) =>
                Json(store.DeleteCardSet(HeaderId(request, "UserId"), HeaderId(request, "CardSetId"))));

            api.MapPost("/Card/NewCard", async (HttpRequest request) =>
                Json(store.AddCard(HeaderId(request, "UserId"), await Read<EditCard>(request))));
            api.MapPut("/Card/UpdateCard", async (HttpRequest request) =>
                Json(store.UpdateCard(HeaderId(request, "UserId"), await Read<EditCard>(request))));
            api.MapDelete("/Card", (HttpRequest request) =>
                Json(store.DeleteCard(HeaderId(request, "UserId"), HeaderId(request, "CardId"))));

            api.MapPost("/PublicCardSet", async (HttpRequest request) =>
                Json(store.SearchPublicCardSets(await Read<SearchFilterInput>(request))));
            api.MapGet("/PublicCardSet/{cardSetId:guid}", (Guid cardSetId) =>
                Json(store.GetPublicCardSet(cardSetId)));
            api.MapPost("/CopyCardSet", async (HttpRequest request) =>
                Json(store.CopyCardSet(await Read<CopyCardSetModel>(request))));

            api.MapPost("/SaveQuestionResult", async (HttpRequest request) =>
                Json(store.SaveQuestionResult(await Read<QuestionResultInput>(request))));
            api.MapPost("/UpdateCardLevel", async (HttpRequest request) =>
                Json(store.UpdateCardLevel(await Read<UpdateCardLevelInput>(request))));
            api.MapPost("/UpdateCardSetLevel", async (HttpRequest request) =>
                Json(store.UpdateCardSetLevel(await Read<UpdateCardSetLevelInput>(request))));

            api.MapPost("/Log", async (HttpRequest request) =>
            {
                var entry = await Read<LogInput>(request);
                Console.WriteLine($"[log] {entry.LogSeverity} {entry.Tenant} {entry.UserId}: {entry.Title}: {entry.Message} {entry.DetailMessage}");
                return Results.Ok();
            });
        }

        private static async Task<T> Read<T>(HttpRequest request)
        {
            using var reader = new StreamReader(request.Body);
            return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
        }

        private static IResult Json(object value) => Results.Content(JsonConvert.SerializeObject(value), "application/json");

        private static Guid HeaderId(HttpRequest request, string name) =>
            Guid.TryParse(request.Headers[name], out var id) ? id : Guid.Empty;

        private static string ActivationBaseUrl(HttpRequest request) =>
            $"{request.Scheme}://{request.Host}/api/{request.RouteValues["lang"]}/Activate/";
        #endregion
    }
}

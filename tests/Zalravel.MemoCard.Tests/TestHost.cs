using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.HttpClient;
using Zalravel.MemoCard.Core;
using Zalravel.MemoCard.DataAccess;

// Each test points the local application data folder at its own temp folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zalravel.MemoCard.Tests
{
    /// <summary>
    /// The container as the app builds it (AddServices, AddDataAccess, the connection and the device
    /// string), on a fresh database; the server is replaced by a recording double.
    /// </summary>
    public sealed class TestHost
    {
        public TestHost()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "memocard-tests", Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            Database = new MemoCardDatabase();

            Server = DispatchProxy.Create<IMemoCardHttpClient, ServerDouble>();
            var services = new ServiceCollection();
            services.AddServices();
            services.AddDataAccess();
            services.AddSingleton(Database.SqLiteConnection);
            services.AddSingleton("Test");
            services.AddSingleton(Server);
            Services = services.BuildServiceProvider(true);
        }

        public string DataFolder { get; }
        public MemoCardDatabase Database { get; }
        public IServiceProvider Services { get; }
        public IMemoCardHttpClient Server { get; }
        public ServerDouble ServerDouble => (ServerDouble)Server;
        public IMcRepository Repository => Get<IMcRepository>();

        public T Get<T>() => Services.GetRequiredService<T>();

        /// <summary>
        /// Stores a set with text cards of level 1, in OrderIndex order.
        /// </summary>
        public async Task<(CardSet CardSet, List<Card> Cards)> AddCardSetAsync(int cardCount, Guid folderId = default)
        {
            var cardSet = new CardSet
            {
                CardSetId = Guid.NewGuid(), CardSetName = "Set " + cardCount, CardSetLevel = 1,
                CardCount = cardCount, CardSetFolderId = folderId, CreateDate = DateTime.Now
            };
            var cards = Enumerable.Range(1, cardCount).Select(i => new Card
            {
                CardId = Guid.NewGuid(), CardSetId = cardSet.CardSetId, FrontText = "Front " + i,
                BackText = "Back " + i, ControlType = 1, CardLevel = 1, OrderIndex = i, Active = true
            }).ToList();
            await Repository.InsertAsync(cardSet);
            await Repository.BulkInsertAsync(cards);
            return (cardSet, cards);
        }
    }

    /// <summary>
    /// Records every server call and answers with the reply set for its method, else with an
    /// empty reply (false for bool).
    /// </summary>
    public class ServerDouble : DispatchProxy
    {
        public Dictionary<string, object> Replies { get; } = new Dictionary<string, object>();
        public List<(string Method, object Input)> Calls { get; } = new List<(string, object)>();

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            Calls.Add((targetMethod.Name, args.FirstOrDefault()));
            if (targetMethod.ReturnType == typeof(Task))
            {
                return Task.CompletedTask;
            }

            var resultType = targetMethod.ReturnType.GetGenericArguments()[0];
            var reply = Replies.TryGetValue(targetMethod.Name, out var value) ? value : Activator.CreateInstance(resultType);
            return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(resultType).Invoke(null, new[] { reply });
        }
    }
}

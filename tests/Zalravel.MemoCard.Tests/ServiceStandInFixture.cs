using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zalravel.MemoCard.Core;
using Zalravel.MemoCard.Core.Configuration;
using Zalravel.MemoCard.DataAccess;

namespace Zalravel.MemoCard.Tests
{
    /// <summary>
    /// Starts the stand-in for the MemoCard service (stubs/MemoCardServer) on a free loopback port
    /// with ServiceStandIn.seed.json, points the client at it, and builds the container the app
    /// builds (AddServices, AddDataAccess, the database connection, the device information) on a
    /// database of its own.
    /// </summary>
    public class ServiceStandInFixture : IAsyncLifetime
    {
        public static readonly Guid AdaId = Guid.Parse("6f1c2d3e-0000-4000-8000-000000000001");
        public static readonly Guid CyId = Guid.Parse("6f1c2d3e-0000-4000-8000-000000000003");
        public static readonly Guid FolderId = Guid.Parse("6f1c2d3e-0000-4000-8000-0000000000f1");
        public static readonly Guid PublicCardSetId = Guid.Parse("6f1c2d3e-0000-4000-8000-0000000000c1");
        public static readonly Guid TextCardId = Guid.Parse("6f1c2d3e-0000-4000-8000-0000000000a1");

        private AppSession _session;

        public IServiceProvider Services { get; private set; }

        public T Get<T>() => Services.GetRequiredService<T>();

        public async Task InitializeAsync()
        {
            _session = await AppSession.StartAsync();
            HttpClientSettings.Instance.BaseEndpoint = _session.ServiceUrl;

            // MemoCardDatabase keeps its file in the local application data folder, which
            // XDG_DATA_HOME moves; it is put back once the file is open.
            var dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _session.DataHome);
            var database = new MemoCardDatabase();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);

            var services = new ServiceCollection();
            services.AddServices();
            services.AddDataAccess();
            services.AddSingleton(database.SqLiteConnection);
            services.AddSingleton("Android");
            Services = services.BuildServiceProvider(true);
        }

        public async Task DisposeAsync() => await _session.DisposeAsync();
    }
}

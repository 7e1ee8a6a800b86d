using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Contracts.DataAccess;

namespace Zalravel.MemoCard.DataAccess
{
    public static class DataAccessServiceCollectionExtension
    {
        /// <summary>
        /// Registers the repository; the caller registers the SQLiteAsyncConnection it works on.
        /// </summary>
        public static IServiceCollection AddDataAccess(this IServiceCollection services)
        {
            services.AddSingleton<IMcRepository, McRepository>();
            return services;
        }
    }
}

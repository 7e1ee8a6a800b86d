/*
 * Registers the core services, HTTP client and learn-method strategies with the Microsoft
 * dependency injection container, then returns the same collection so calls can be chained. Most
 * services are singletons shared for the container's lifetime. The card, card-answer, learn-method
 * resolver, learn-method, learn-result, category and language services are transient and built
 * fresh on each resolve. A transient injected into a singleton lives as long as that singleton.
 */
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Contracts.HttpClient;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Core.HttpClient;
using Zalravel.MemoCard.Core.LearnMethod;
using Zalravel.MemoCard.Core.LearnMethod.Methods;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.Core.Service.Learn;
using Zalravel.MemoCard.Core.Service.Settings;

namespace Zalravel.MemoCard.Core
{
    public static class ServiceCollectionExtension
    {
        public static IServiceCollection AddServices(this IServiceCollection services)
        {
            services.AddSingleton<ICardSetService, CardSetService>();
            // CardService's constructor also takes a string deviceInformation, which the container
            // must be able to supply when CardService is resolved.
            services.AddTransient<ICardService, CardService>();
            services.AddTransient<ICardAnswerService, CardAnswerService>();
            services.AddSingleton<ISynchronisationService, SynchronisationService>();
            services.AddSingleton<IMemoCardHttpClient, MemoCardHttpClient>();
            services.AddSingleton<ILogService, LogService>();
            services.AddSingleton<IIdentityService, IdentityService>();
            services.AddSingleton<IUserService, UserService>();
            services.AddSingleton<IFolderService, FolderService>();
            services.AddSingleton<IAppSettingService, AppSettingService>();
            services.AddSingleton<ILearnSettingsService, LearnSettingsService>();
            services.AddSingleton<ILearnService, LearnService>();
            services.AddTransient<ILearnMethodResolver, LearnMethodResolver>();
            // Three implementations share one interface: resolving IEnumerable<ILearnMethod>
            // yields all three in this order, while resolving a single ILearnMethod returns the
            // last one registered, SystemLearnMethod.
            services.AddTransient<Contracts.Strategy.ILearnMethod, SimpleLearnMethod>();
            services.AddTransient<Contracts.Strategy.ILearnMethod, ExamLearnMethod>();
            services.AddTransient<Contracts.Strategy.ILearnMethod, SystemLearnMethod>();
            services.AddTransient<ILearnResultService, LearnResultService>();
            services.AddTransient<ICategoryService, CategoryService>();
            services.AddTransient<ILanguageService, LanguageService>();
            return services;
        }
    }
}

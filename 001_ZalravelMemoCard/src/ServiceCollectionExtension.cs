/*
 * Builds the app's dependency-injection container once: view models and helpers are registered as
 * transient, so each resolution gets a new instance, while the given database connection and
 * device-information string are shared singletons. The finished provider is stored on
 * Container.Current, so services are available from there only after InitServiceCollection has
 * run.
 */
using Microsoft.Extensions.DependencyInjection;
using SQLite;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Core;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.DataAccess;
using Zalravel.MemoCard.Helpers.Category;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Language;
using Zalravel.MemoCard.ViewModels;
using Zalravel.MemoCard.ViewModels.Account;
using Zalravel.MemoCard.ViewModels.CardSets;
using Zalravel.MemoCard.ViewModels.Learn;
using Zalravel.MemoCard.ViewModels.Overview;
using Zalravel.MemoCard.ViewModels.Settings;
using Xamarin.Forms;

namespace Zalravel.MemoCard
{
    public static class ServiceCollectionExtension
    {
        #region Function
        /// <summary>
        /// The connection passed in becomes the single instance handed to every consumer that asks
        /// for SQLiteAsyncConnection.
        /// </summary>
        public static void InitServiceCollection(SQLiteAsyncConnection memoCardDatabase, string deviceInformation)
        {
            var services = new ServiceCollection();

            AddViewModels(services);
            services.AddServices();
            services.AddDataAccess();

            services.AddSingleton(memoCardDatabase);
            // Registered under the type string, so any constructor parameter of type string
            // resolves to this device-information value.
            services.AddSingleton(deviceInformation);

            services.AddTransient<Helpers.Learn.CheckBoxHelper>();
            services.AddTransient<IDialogHelper, DialogHelper>();
            services.AddTransient<ILanguageHelpers, LanguageHelpers>();
            services.AddTransient<ICategoryHelpers, CategoryHelpers>();
            // The factory runs on every resolution and asks the Xamarin.Forms DependencyService
            // for the platform implementation, so that implementation must be registered there
            // before the first resolution.
            services.AddTransient<IFirebaseAnalyticsService>(_ => DependencyService.Get<IFirebaseAnalyticsService>());

            // Passing true turns on scope validation, so resolving a scoped service from the root
            // provider, or injecting one into a singleton, throws instead of succeeding.
            var serviceProvider = services.BuildServiceProvider(true);
            serviceProvider.CreateScope();
            Container.Current.Services = serviceProvider;
        }
        #endregion

        #region Private function
        /// <summary>
        /// Every view model is transient, so each page that resolves one starts with fresh state;
        /// the collection is returned to allow chaining.
        /// </summary>
        private static IServiceCollection AddViewModels(this IServiceCollection services)
        {
            services.AddTransient<PrivateCardSetViewModel>();
            services.AddTransient<PublicCardSetViewModel>();
            services.AddTransient<LoginViewModel>();
            services.AddTransient<RegistrationViewModel>();
            services.AddTransient<ForgotPasswordViewModel>();
            services.AddTransient<SignOutViewModel>();
            services.AddTransient<LearnGroupCardSetViewModel>();
            services.AddTransient<LastLearnedCardSetViewModel>();
            services.AddTransient<AddCardSetViewModel>();
            services.AddTransient<SelectLearnModeViewModel>();
            services.AddTransient<LearnSettingViewModel>();
            services.AddTransient<AppSettingsViewModel>();
            services.AddTransient<LearnSettingsViewModel>();
            services.AddTransient<SimpleLearnViewModel>();
            services.AddTransient<Zalravel.MemoCard.Controls.CheckBox.ViewModel.BindableCheckBoxViewModel>();
            services.AddTransient<ExamLearnViewModel>();
            services.AddTransient<EditCardViewModel>();
            services.AddTransient<EditCardSetViewModel>();
            services.AddTransient<EditCardListViewModel>();
            services.AddTransient<TappedCardSetEditViewModel>();
            services.AddTransient<NotLoggedInViewModel>();
            services.AddTransient<PublicCardSetDetailViewModel>();
            services.AddTransient<SystemLearnViewModel>();
            services.AddTransient<AboutViewModel>();
            return services;
        }
        #endregion
    }
}

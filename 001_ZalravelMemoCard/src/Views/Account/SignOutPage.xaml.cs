/*
 * Code-behind for the sign-out page. It resolves its view model from the app's service container,
 * binds to it, and forwards the appearing event.
 */
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.Account;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignOutPage : ContentPage
    {
        /// <summary>
        /// GetRequiredService throws if SignOutViewModel is not registered, so page construction
        /// fails.
        /// </summary>
        private SignOutViewModel ViewModel { get; } = Container.Current.Services.GetRequiredService<SignOutViewModel>();
        public SignOutPage()
        {
            InitializeComponent();

            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.OnAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true suppresses default back handling, and the navigation up one route
            // starts without being awaited.
            Shell.Current.GoToAsync("..");

            return true;
        }
    }
}

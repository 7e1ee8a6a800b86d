/*
 * Login screen that takes its view model from the shared service container, binds the page to it,
 * and hands page appearance and entry completion to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.Account;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Resolved as the page is built, before the constructor body, so the binding below has a
        /// value; GetRequiredService throws if LoginViewModel is not registered.
        /// </summary>
        private LoginViewModel ViewModel { get; } = Container.Current.Services.GetRequiredService<LoginViewModel>();

        public LoginPage()
        {
            InitializeComponent();

            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.OnAppearing();
        }

        /// <summary>
        /// Event handlers must be async void, so any exception from LoginAsync is not caught here.
        /// </summary>
        private async void Entry_OnCompleted(object sender, System.EventArgs e)
        {
            await ViewModel.LoginAsync();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press uncancelled.
            return false;
        }
    }
}

/*
 * Code-behind for a Xamarin.Forms registration page that binds to a view model from the service
 * container, forwards appearing and entry completion to it, and turns the back button into shell
 * navigation up one level.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.Account;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationPage : ContentPage
    {
        /// <summary>
        /// Resolved in the initializer, before the constructor body runs; GetRequiredService throws
        /// if the view model isn't registered.
        /// </summary>
        private RegistrationViewModel ViewModel { get; } = Container.Current.Services.GetRequiredService<RegistrationViewModel>();

        public RegistrationPage()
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
            Shell.Current.GoToAsync("..");
            
            // Returning true marks the press as handled, so the default back handling doesn't also
            // run alongside the unawaited GoToAsync.
            return true;
        }

        /// <summary>
        /// The async void event handler lets exceptions from RegisterAsync escape to the UI
        /// synchronization context.
        /// </summary>
        private async void Entry_OnCompleted(object sender, EventArgs e)
        {
            await ViewModel.RegisterAsync();
        }
    }
}

/*
 * Code-behind of the forgot-password page. It resolves its view model from the service container
 * and binds to it. It forwards appearance to the view model and starts the reset when the entry is
 * completed.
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
    public partial class ForgotPasswordPage : ContentPage
    {
        private ForgotPasswordViewModel ViewModel { get; } = Container.Current.Services.GetRequiredService<ForgotPasswordViewModel>();

        public ForgotPasswordPage()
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
        /// Completing the entry runs the same ResetPasswordAsync on the view model. The handler is
        /// async void as an event handler, so nothing awaits it.
        /// </summary>
        private async void Entry_OnCompleted(object sender, EventArgs e)
        {
            await ViewModel.ResetPasswordAsync();
        }
    }
}

/*
 * Runs a learning page whose state and logic live in a SimpleLearnViewModel, taken from the app's
 * service container and used as the binding context. Each time the page appears, it passes the
 * event to the view model and rebuilds a toolbar with one button that restarts the session.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.Base;
using Zalravel.MemoCard.ViewModels.Learn;
using Zalravel.MemoCard.Helpers.Resource;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Simple
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleLearnRandomReversePage : ContentPage
    {

        /// <summary>
        /// The field initializer resolves this once per page instance, before the constructor body
        /// runs; GetRequiredService throws if no SimpleLearnViewModel is registered.
        /// </summary>
        private SimpleLearnViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<SimpleLearnViewModel>();

        public SimpleLearnRandomReversePage()
        {
            InitializeComponent();
            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.OnAppearing();

            AddRestartButtonToToolbar();
        }

        private async void RestartClicked(object e, EventArgs args)
        {
            // Restarts the whole session by passing RestartType.Full to ProcessRestartAsync.
            await ViewModel.ProcessRestartAsync((int)RestartType.Full);
        }

        private void AddRestartButtonToToolbar()
        {
            // OnAppearing can fire many times for one page, so clearing first keeps a single
            // restart button instead of adding another each time the page returns.
            ToolbarItems.Clear();
            var restartButton = new ToolbarItem { Text = "ButtonRestart".GetTranslation(), Priority = 0, Order = ToolbarItemOrder.Primary };
            restartButton.Clicked += RestartClicked;
            ToolbarItems.Add(restartButton);
        }

    }
}

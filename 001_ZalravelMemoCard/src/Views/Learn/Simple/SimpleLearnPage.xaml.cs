/*
 * Hosts a simple learning session whose view model comes from the app's service container and
 * serves as the binding context. Each time the page appears, it notifies the view model and
 * rebuilds the toolbar so that a single translated restart button triggers a full restart.
 */
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Learn;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Simple
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleLearnPage : ContentPage
    {
        /// <summary>
        /// Resolved in the field initializer, so it exists before InitializeComponent and the
        /// binding in the constructor; GetRequiredService throws if the type is not registered.
        /// </summary>
        private SimpleLearnViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<SimpleLearnViewModel>();

        public SimpleLearnPage()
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

        private async void RestartClicked(object e, global::System.EventArgs args)
        {
            // Restarts the session by passing RestartType.Full to ProcessRestartAsync.
            await ViewModel.ProcessRestartAsync((int)RestartType.Full);
        }

        private void AddRestartButtonToToolbar()
        {
            // OnAppearing calls this on every appearance, so clearing first keeps exactly one
            // restart button instead of adding another each time.
            ToolbarItems.Clear();
            var barRestartBtn = new ToolbarItem
            {
                Text = "ButtonRestart".GetTranslation(),
                Priority = 0,
                Order = ToolbarItemOrder.Primary
            };

            barRestartBtn.Clicked += RestartClicked;

            ToolbarItems.Add(barRestartBtn);
        }
    }
}

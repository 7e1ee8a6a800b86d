/*
 * Settings page bound to a container-resolved view model, which it notifies on each appearance.
 */
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppSettingsPage : ContentPage
    {
        /// <summary>
        /// ビューモデル
        /// </summary>
        private AppSettingsViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<AppSettingsViewModel>();

        public AppSettingsPage()
        {
            this.InitializeComponent();
            // Set after InitializeComponent; the property initializer already resolved the view
            // model, throwing if unregistered.
            this.BindingContext = this.ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, after the base handler.
            this.ViewModel.OnAppearing();
        }
    }
}

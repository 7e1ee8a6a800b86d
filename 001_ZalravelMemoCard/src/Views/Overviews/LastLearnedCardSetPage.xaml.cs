/*
 * Shows a page bound to a view model taken from the app's service container, and tells that view
 * model each time the page appears.
 */
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LastLearnedCardSetPage : ContentPage
    {
        /// <summary>
        /// GetRequiredService throws if this view model type is not registered.
        /// </summary>
        private ViewModels.Overview.LastLearnedCardSetViewModel ViewModel { get; set; } = Core.Service.Container.Current.Services.GetRequiredService<ViewModels.Overview.LastLearnedCardSetViewModel>();

        public LastLearnedCardSetPage()
        {
            this.InitializeComponent();
            this.BindingContext = this.ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, not only the first.
            this.ViewModel.OnAppearing();
        }
    }
}

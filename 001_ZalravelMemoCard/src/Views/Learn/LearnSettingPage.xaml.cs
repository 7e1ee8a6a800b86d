/*
 * Shows the learn settings screen, binds it to a view model taken from the service container, and
 * passes page-appearance events to that view model.
 */
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.Learn;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnSettingPage : ContentPage
    {
        /// <summary>
        /// The initializer runs before the constructor body, so the view model exists when it is
        /// assigned as the binding context.
        /// </summary>
        LearnSettingViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<LearnSettingViewModel>();
        public LearnSettingPage()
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
            // Navigates up one Shell level without awaiting; returning true stops the default back
            // handling.
            Shell.Current.GoToAsync("..");
            return true;
        }

    }
}

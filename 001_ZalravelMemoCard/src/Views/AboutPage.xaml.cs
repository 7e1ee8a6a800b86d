/*
 * Code-behind for the about page. It takes AboutViewModel from the app's service container, makes
 * it the binding context and passes each appearance to the view model.
 */
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        /// <summary>
        /// GetRequiredService throws when AboutViewModel is not registered, so building the page
        /// fails.
        /// </summary>
        private AboutViewModel ViewModel { get; } = Container.Current.Services.GetRequiredService<AboutViewModel>();

        public AboutPage()
        {
            InitializeComponent();

            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.OnAppearing();
        }
    }
}

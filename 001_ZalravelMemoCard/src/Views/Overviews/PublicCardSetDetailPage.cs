/*
 * A page that takes its view model from the service container, binds to it, and hands each
 * appearance on to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.Overview;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PublicCardSetDetailPage : ContentPage
    {
        private PublicCardSetDetailViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<PublicCardSetDetailViewModel>();


        public PublicCardSetDetailPage()
        {
            InitializeComponent();
            BindingContext = this.ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs each time the page is shown, not just once.
            this.ViewModel.OnAppearing();
        }
    }
}

using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.CardSets;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.CardSet
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditCardListViewPage : ContentPage
    {
        private EditCardListViewModel ViewModel { get; } = Container.Current.Services.GetRequiredService<EditCardListViewModel>();

        public EditCardListViewPage()
        {
            InitializeComponent();

            BindingContext = ViewModel;
        }

        /// <summary>
        /// async void because it overrides the page event; the view model reports its own errors.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await ViewModel.OnAppearing();
        }
    }
}

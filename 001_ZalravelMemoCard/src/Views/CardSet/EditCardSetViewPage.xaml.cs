/*
 * Resolves the edit view model from the shared service container, makes it the page's binding
 * context and forwards each appearance to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.CardSets;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.CardSet
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditCardSetViewPage : ContentPage
    {
        /// <summary>
        /// The initializer runs before the constructor body, so the view model is ready for
        /// binding; GetRequiredService throws if it is not registered.
        /// </summary>
        EditCardSetViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<EditCardSetViewModel>();
        public EditCardSetViewPage()
        {
            InitializeComponent();

            this.BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Lets the view model refresh whenever the page is shown again.
            ViewModel.OnAppearing();
        }
    }
}

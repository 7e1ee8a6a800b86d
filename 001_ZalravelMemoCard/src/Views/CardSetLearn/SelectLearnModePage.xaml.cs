/*
 * Code-behind of the learn mode selection page. It binds to SelectLearnModeViewModel from the
 * service container and calls its OnAppearing each time the page appears.
 */
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.Learn;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.CardSetLearn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLearnModePage : ContentPage
    {
        /// <summary>
        /// GetRequiredService throws when the view model is not registered.
        /// </summary>
        private SelectLearnModeViewModel ViewModel { get; } = Container.Current.Services.GetRequiredService<SelectLearnModeViewModel>();

        public SelectLearnModePage()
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

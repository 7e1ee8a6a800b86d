/*
 * Page that takes its view model from the app's service container, binds to it, and hands
 * appearing and search-entry events to it.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.Overview;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PublicCardSetPage : ContentPage
    {
        /// <summary>
        /// Resolved while the page is constructed; GetRequiredService throws if no
        /// PublicCardSetViewModel is registered.
        /// </summary>
        PublicCardSetViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<PublicCardSetViewModel>();

        public PublicCardSetPage()
        {
            InitializeComponent();

            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.OnAppearing();
        }

        /// <summary>
        /// Search event handler that reloads the public card sets through the view model.
        /// </summary>
        async void Entry_SearchForResult(object sender, EventArgs e)
        {
            await ViewModel.ExecuteLoadPublicCardSetCommand();
        }
    }
}

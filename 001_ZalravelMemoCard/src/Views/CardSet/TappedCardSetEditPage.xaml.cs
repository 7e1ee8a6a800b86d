/*
 * Tabbed page that takes its view model from the app's service container, sets it as the binding
 * context, and on each appearance notifies the view model and may switch to the second tab.
 */
using Zalravel.MemoCard;
using Microsoft.Extensions.DependencyInjection;

using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.CardSet {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class TappedCardSetEditPage : global::Xamarin.Forms.TabbedPage {

        /// <summary>
        /// Initialized from the service container before the constructor body runs;
        /// GetRequiredService throws when the view model type is not registered.
        /// </summary>
        private global::Zalravel.MemoCard.ViewModels.CardSets.TappedCardSetEditViewModel ViewModel
        {
            get;
            set;
        }= Zalravel.MemoCard.Core.Service.Container.Current.Services.GetRequiredService<Zalravel.MemoCard.ViewModels.CardSets.TappedCardSetEditViewModel>();
		public TappedCardSetEditPage()
		{
			InitializeComponent();
            // Must follow InitializeComponent so the bindings declared on the loaded elements
            // resolve against this view model.
            this.BindingContext = ViewModel;
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The view model is notified before IsCardPageSelected is read, so any update made in
            // OnAppearing affects the tab choice.
            ViewModel.OnAppearing();

            if (ViewModel.IsCardPageSelected)
            {
                // Index 1 is the second child page; the page needs at least two children or this
                // throws ArgumentOutOfRangeException.
                this.TabbedPage.CurrentPage = this.TabbedPage.Children[1];
            }
        }
    }
}

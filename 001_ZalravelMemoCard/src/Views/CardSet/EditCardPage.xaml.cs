/*
 * Hosts a card editor in a hybrid web view and turns its script callback into either a save
 * through the view model or a return to the card set page.
 */
using System;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.CardSets;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.CardSet
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditCardPage : ContentPage
    {
        EditCardViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<EditCardViewModel>();

        public EditCardPage()
		{
            InitializeComponent();
            BindingContext = ViewModel;
            // The callback gets the edited card text and the card set id.
            hybridWebView.RegisterAction(ExecuteActionFromJavascript);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // NOTE: It is necessary to execute the method after OnAppearing
            ViewModel.OnAppearing();
        }

        private async void ExecuteActionFromJavascript(string editCard, string cardSetId)
        {
            // "Cancel" skips saving; a failed save leaves the user on this page.
            if (editCard != "Cancel")
            {
                var succeeded = await ViewModel.SaveCard(editCard);
                if (!succeeded)
                {
                    return;
                }
            }

            // Goes up one route level. Guid.Parse throws if the id is not a GUID.
            await Shell.Current.GoToAsync($"../?IsCardPageSelected=true&CardSetId={Guid.Parse(cardSetId)}");
        }
    }
}

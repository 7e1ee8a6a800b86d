using System;
using Acr.UserDialogs;
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.CardSets;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.CardSet
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddCardSetPage : ContentPage
	{
        // Define a shared file path for the user to choose a thumbnail image
        private string sharedFile;

        // Define the selected image path
        private string CardSetImgPreviewPath;

        private AddCardSetViewModel ViewModel { get; } = Container.Current.Services.GetRequiredService<AddCardSetViewModel>();

        public AddCardSetPage()
		{
			InitializeComponent();
            BindingContext = ViewModel;

            // Set up image path
            CardSetImgPreviewPath = "";

            // - Set up WebView EventHandler
            mainWebView.Navigating += WebView_OnNavigating;

            // <!-- GET Reference on All Interactable Labels [STARTS] -->

            var descriptionEditor = (Editor)FindByName(CurrentLanguage.TypeMessage);
            // FindByName returns null when no element has that x:Name, so the name returned here
            // must match one declared in the XAML.
            var removeImgLabel = (Label)FindByName(GettersForPropertyBindings.RemoveImgLabel());

            // - Reference for descriptionEditor
            var DescriptionEditorGestureRecognizer = new TapGestureRecognizer();
            DescriptionEditorGestureRecognizer.Command = new Command(() =>
            {
                descriptionEditor.Focus();
            });
            descriptionEditor.GestureRecognizers.Add(DescriptionEditorGestureRecognizer);

            // - Reference for removeImgLabel
            var RemoveImgLabelGestureRecognizer = new TapGestureRecognizer();
            // Removing resets the preview, the stored path and the label together, so the page
            // shows the same state as before any image was attached.
            RemoveImgLabelGestureRecognizer.Command = new Command(() =>
            {
                UserDialogs.Instance.Alert(CurrentLanguage.RemovedHighResImgMsg, CurrentLanguage.RemovedHighResImg, CurrentLanguage.OK);
                mainImagePrev.Source = "";
                CardSetImgPreviewPath = "";
                removeImgLabel.IsVisible = false;
            });
            removeImgLabel.GestureRecognizers.Add(RemoveImgLabelGestureRecognizer);

            // <!-- GET Reference on All Interactable Labels [ENDS] -->
        }

        // Let's apply dependency injection on the AddCardSetViewModel via constructor injection
        public AddCardSetPage(AddCardSetViewModel vm) : this() {
            // The parameterless constructor builds the page and wires the WebView navigation
            // handler and the tap recognizers; this one only sets the binding context.
            this.BindingContext = vm;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await ViewModel.OnAppearing();
        }

        // Handler for the WebView it is always showing and waiting for the user to click on the image selection button.
        private void WebView_OnNavigating(object sender, WebNavigatingEventArgs e)
        {
            // Every navigation of the WebView is handled as an image pick, since the URL is not
            // filtered first.
            var message = e.Url;

            var imageByte = ConvertToByteCode.StringToByte(message, sharedFile);

            // Set the preview path
            CardSetImgPreviewPath = sharedFile;

            // Show the removeImgLabel
            var label = (Label)FindByName(GettersForPropertyBindings.RemoveImgLabel());
            // This re-shows the remove label that the remove tap hides, so it appears whenever a
            // preview path is set.
            label.IsVisible = true;
        }
    }
}

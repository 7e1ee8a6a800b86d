/*
 * Binds the page to a view model taken from the service container and, each time it appears, lets
 * the view model refresh and rebuilds the toolbar: empty when unauthenticated, otherwise one sync
 * icon that runs the account sync.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels.Overview;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ToolbarItem = Xamarin.Forms.ToolbarItem;

namespace Zalravel.MemoCard.Views.Overviews
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivateCardSetPage : ContentPage
    {

        /// <summary>
        /// GetRequiredService throws if the view model is not registered in the container.
        /// </summary>
        private PrivateCardSetViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<PrivateCardSetViewModel>();

        public PrivateCardSetPage()
        {
            InitializeComponent();
            // Set after InitializeComponent so the XAML bindings resolve against this view model.
            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.OnAppearing();

            if (!ViewModel.IsAuthenticated)
            {
                // Clearing removes a sync button left over from an earlier appearance.
                this.ToolbarItems.Clear();
                return;
            }

            this.AddSyncToToolbar();
        }

        private async void EditCardSetClicked(object e, EventArgs args)
        {
            await ViewModel.SyncAccountCommandAsync();
        }
        private void AddSyncToToolbar()
        {
            // Clearing first stops repeated appearances from stacking duplicate sync buttons.
            this.ToolbarItems.Clear();
            var toolbarItem = new ToolbarItem()
            {
                IconImageSource = new FontImageSource() { FontFamily = "FontAwesomeLight", Glyph = "\uf021" },
                Priority = 0,
                Order = ToolbarItemOrder.Primary
            };

            // Add the toolbar item
            toolbarItem.Clicked += EditCardSetClicked;
            this.ToolbarItems.Add(toolbarItem);
        }
    }
}

/*
 * A Xamarin.Forms page that binds to a view model taken from the service container, passes its
 * appearing event on to that model, and adds a translated restart toolbar button that awaits the
 * model's restart.
 */
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Learn;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.System
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SystemLearnReversePage : ContentPage
    {
        /// <summary>
        /// Resolved once per page instance; GetRequiredService throws if the view model is not
        /// registered.
        /// </summary>
        private SystemLearnViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<SystemLearnViewModel>();

        public SystemLearnReversePage()
        {
            InitializeComponent();
            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.OnAppearing();
            AddRestartButtonToToolbar();
        }

        /// <summary>
        /// An event handler, so it is async void, and exceptions from the restart are not caught
        /// here.
        /// </summary>
        private async void RestartClicked(object e, global::System.EventArgs args)
        {
            await ViewModel.RestartSystemLearn();
        }

        private void AddRestartButtonToToolbar()
        {
            // OnAppearing can run again each time the page is shown, so clearing first keeps
            // duplicate restart buttons from piling up.
            ToolbarItems.Clear();

            var item = new ToolbarItem { Text = "ButtonRestart".GetTranslation(), Priority = 0, Order = ToolbarItemOrder.Primary };
            item.Clicked += RestartClicked;
            ToolbarItems.Add(item);
        }
    }
}

/*
 * Shows a learning screen bound to a view model taken from the app's service container. Each time
 * the page appears, it notifies the view model and rebuilds the toolbar with a single translated
 * restart button that asks the view model to restart.
 */
namespace Zalravel.MemoCard.Views.Learn.System {
    using Xamarin.Forms;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SystemLearnPage : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Resolved as part of construction, before the constructor body runs; GetRequiredService
        /// throws if the type is not registered.
        /// </summary>
        private global::Zalravel.MemoCard.ViewModels.Learn.SystemLearnViewModel ViewModel { get; set; } = global::Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<global::Zalravel.MemoCard.ViewModels.Learn.SystemLearnViewModel>(global::Zalravel.MemoCard.Core.Service.Container.Current.Services);
        public SystemLearnPage() {
            this.InitializeComponent();
            this.BindingContext = ViewModel;
        }
        protected override void OnAppearing() {
            base.OnAppearing();
            ViewModel.OnAppearing();
            AddRestartButtonToToolbar();
        }
        private async void RestartClicked(object e, global::System.EventArgs args) {
            await ViewModel.RestartSystemLearn();
        }
        private void AddRestartButtonToToolbar() {
            // OnAppearing runs every time the page is shown, so clearing first keeps repeated
            // appearances from adding duplicate restart buttons.
            this.ToolbarItems.Clear();
            global::Xamarin.Forms.ToolbarItem item = new global::Xamarin.Forms.ToolbarItem() {
                Text = global::Zalravel.MemoCard.Helpers.Resource.TranslateExtensions.GetTranslation("ButtonRestart"),
                Priority = 0,
                Order = global::Xamarin.Forms.ToolbarItemOrder.Primary
            };
            item.Clicked += RestartClicked;
            this.ToolbarItems.Add(item);
        }
    }
}

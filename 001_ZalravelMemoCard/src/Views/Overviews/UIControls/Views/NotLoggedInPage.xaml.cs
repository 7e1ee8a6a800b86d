/*
 * A Grid-based view resolves its view model from the app's dependency-injection container and
 * makes it the binding context for its XAML bindings.
 */
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.ViewModels;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews.UIControls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotLoggedInPage : Grid
    {
        /// <summary>
        /// The initializer runs before the constructor body; GetRequiredService throws if the view
        /// model is not registered.
        /// </summary>
        private NotLoggedInViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<NotLoggedInViewModel>();

        public NotLoggedInPage()
        {
            InitializeComponent();
            BindingContext = ViewModel;
        }
    }
}

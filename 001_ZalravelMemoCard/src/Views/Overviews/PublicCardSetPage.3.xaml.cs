using Zalravel.MemoCard.ViewModels.Overview;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PublicCardSetPage : ContentPage
    {
        public PublicCardSetPage()
        {
            InitializeComponent();

            // The XAML bindings (search, infinite loading, empty state) all resolve against this
            // view model, so set it after InitializeComponent.
            BindingContext = new PublicCardSetViewModel();
        }
    }
}

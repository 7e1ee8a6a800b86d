using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views
{
    /// <summary>
    /// Represents a page that displays error message.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorPage : global::Xamarin.Forms.Grid
    {
        public ErrorPage()
        {
            // Builds the XAML tree, so TryAgainCommand binds only once a PublicCardSetViewModel is
            // the BindingContext.
            InitializeComponent();
        }
    }
}

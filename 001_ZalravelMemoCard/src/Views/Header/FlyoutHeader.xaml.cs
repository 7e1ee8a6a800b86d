using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Header
{
    /// <summary>
    /// Header of the flyout menu.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlyoutHeader : ContentView
    {
        #region Constructor

        /// <summary>
        /// Constructor to setup view.
        /// </summary>
        public FlyoutHeader()
        {
            // Builds the XAML-declared logo and tagline; their colours bind dynamically to
            // NavigationBarColor, so theme changes apply without rebuilding.
            InitializeComponent();
        }

        #endregion
    }
}

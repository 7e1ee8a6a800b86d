/*
 * Code-behind for a Grid header whose content comes from its XAML, which is compiled at build
 * time.
 */
using Zalravel.MemoCard.ViewModels.Overview;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews.UIControls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivateCardSetHeader : Grid
    {
        public PrivateCardSetHeader()
        {
            // Builds the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}

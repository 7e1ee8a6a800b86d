/*
 * Code-behind for a Grid whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.CardSet
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditCardHeader : Grid
    {
        public EditCardHeader()
        {
            // Builds the children declared in the XAML; without this call the grid stays empty.
            this.InitializeComponent();
        }
    }
}

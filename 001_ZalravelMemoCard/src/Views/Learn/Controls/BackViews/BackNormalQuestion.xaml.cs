/*
 * Grid-based view whose layout comes from compiled XAML, loaded when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.BackViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BackNormalQuestion : Grid
    {
        public BackNormalQuestion()
        {
            // Builds the XAML-defined children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}

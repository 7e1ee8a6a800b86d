/*
 * Code-behind for a Grid used as a card's front view, whose layout comes from XAML compiled at
 * build time.
 */
using Zalravel.MemoCard.Contracts.Models;

using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace Zalravel.MemoCard.Views.Learn.Controls.FrontViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FrontNormalQuestion : Grid
    {
        public FrontNormalQuestion()
        {
            // Builds the elements declared in the XAML; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}

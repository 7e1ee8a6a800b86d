/*
 * Code-behind for a Grid view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.BackViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BackNormalQuestionSystem : Grid
	{
        public BackNormalQuestionSystem()
        {
            // Builds the children declared in XAML; without it the grid stays empty.
            InitializeComponent();
        }
    }
}

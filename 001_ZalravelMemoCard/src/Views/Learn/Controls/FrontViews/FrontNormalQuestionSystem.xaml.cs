/*
 * A Grid subclass whose content comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.FrontViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FrontNormalQuestionSystem: Grid
    {
        public FrontNormalQuestionSystem()
        {
            // Builds the children declared in the XAML; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}

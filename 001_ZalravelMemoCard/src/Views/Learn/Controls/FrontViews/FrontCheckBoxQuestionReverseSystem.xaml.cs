/*
 * Code-behind for a Grid whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.FrontViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FrontCheckBoxQuestionReverseSystem : Grid
    {
        public FrontCheckBoxQuestionReverseSystem()
        {
            // Builds the children declared in the XAML, so it must run before they are used.
            InitializeComponent();
        }
    }
}

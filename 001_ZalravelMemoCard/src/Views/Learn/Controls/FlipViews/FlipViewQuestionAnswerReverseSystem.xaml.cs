/*
 * Code-behind for a content view whose XAML is compiled at build time; the constructor only loads
 * that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.FlipViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlipViewQuestionAnswerReverseSystem : ContentView
    {
        public FlipViewQuestionAnswerReverseSystem()
        {
            // Builds the elements declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}

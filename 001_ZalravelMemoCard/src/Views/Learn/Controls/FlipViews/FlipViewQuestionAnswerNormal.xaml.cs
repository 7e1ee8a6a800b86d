/*
 * Xamarin.Forms content view whose layout comes entirely from its XAML, compiled ahead of time,
 * with no added code.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.FlipViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlipViewQuestionAnswerNormal : ContentView
    {
        public FlipViewQuestionAnswerNormal()
        {
            // Loads the XAML-declared children, which do not exist until this runs.
            InitializeComponent();
        }
    }
}

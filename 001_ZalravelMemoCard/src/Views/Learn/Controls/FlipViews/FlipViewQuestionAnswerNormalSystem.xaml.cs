/*
 * Code-behind for a Xamarin.Forms content view whose whole layout comes from its paired,
 * precompiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.FlipViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlipViewQuestionAnswerNormalSystem : ContentView
    {
        public FlipViewQuestionAnswerNormalSystem()
        {
            // Builds the XAML-declared elements, so it must run before any named element is used.
            InitializeComponent();
        }
    }
}

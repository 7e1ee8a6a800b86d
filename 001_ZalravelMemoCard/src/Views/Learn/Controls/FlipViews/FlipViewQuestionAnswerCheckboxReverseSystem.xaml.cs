/*
 * A Xamarin.Forms content view whose constructor only loads its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Zalravel.MemoCard.Views.Learn.Controls.FlipViews
{
    // XAML Performance: https://aka.ms/xam-xaml-perf
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlipViewQuestionAnswerCheckboxReverseSystem : ContentView
    {
        public FlipViewQuestionAnswerCheckboxReverseSystem()
        {
            // Builds the controls declared in the paired XAML; named elements are null until this
            // runs.
            InitializeComponent();
        }
    }
}

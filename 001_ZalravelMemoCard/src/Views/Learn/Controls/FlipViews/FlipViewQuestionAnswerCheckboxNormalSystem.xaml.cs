/*
 * Code-behind for a content view whose XAML is compiled at build time; its only code loads that
 * markup when the view is constructed.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Zalravel.MemoCard.Controls;
using Zalravel.MemoCard.Views.Learn.Controls.BackViews;
using Zalravel.MemoCard.Views.Learn.Controls.Buttons;
using Zalravel.MemoCard.Views.Learn.Controls.FrontViews;

namespace Zalravel.MemoCard.Views.Learn.Controls.FlipViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlipViewQuestionAnswerCheckboxNormalSystem : ContentView
    {
        public FlipViewQuestionAnswerCheckboxNormalSystem()
        {
            // Builds the child elements from the XAML; any element fields named in the markup stay
            // null until this call runs.
            InitializeComponent();
        }
    }
}

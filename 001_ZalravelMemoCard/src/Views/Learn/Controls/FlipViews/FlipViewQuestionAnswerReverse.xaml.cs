/*
 * Code-behind for a XAML content view whose constructor just builds the view from its markup;
 * layout and behaviour come from the XAML.
 */
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Zalravel.MemoCard.ViewModels.Base;
using Zalravel.MemoCard.Views.Learn.Controls.BackViews;
using Zalravel.MemoCard.Views.Learn.Controls.FrontViews;

namespace Zalravel.MemoCard.Views.Learn.Controls.FlipViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlipViewQuestionAnswerReverse : ContentView
    {
        public FlipViewQuestionAnswerReverse()
        {
            // Must run first in the constructor, since elements named in the XAML are null until
            // it creates them.
            InitializeComponent();
        }
    }
}

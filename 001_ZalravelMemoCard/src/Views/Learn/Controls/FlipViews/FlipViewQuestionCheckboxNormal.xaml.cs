using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.FlipViews
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlipViewQuestionAnswerCheckboxNormal : ContentView
    {
        /// <summary>
        /// Code-behind only loads the XAML; the layout binds to a LearnBaseViewModel, which must be
        /// set as the BindingContext.
        /// </summary>
        public FlipViewQuestionAnswerCheckboxNormal()
        {
            // Compiled XAML checks the x:DataType bindings at build time, so a renamed view-model
            // property fails the build instead of binding silently.
            InitializeComponent();
        }
    }
}

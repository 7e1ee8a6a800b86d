namespace Zalravel.MemoCard.Views.Learn.Controls.FlipViews
{
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Flip card that shows a reversed check box question on its front and the answer with the rating buttons on its back.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlipViewQuestionAnswerCheckboxReverse
    {
        /// <summary>
        /// The card's state comes entirely from the XAML bindings, so this view needs a
        /// LearnBaseViewModel as its BindingContext.
        /// </summary>
        public FlipViewQuestionAnswerCheckboxReverse()
        {
            // Builds the front and back views from the compiled XAML.
            this.InitializeComponent();
        }
    }
}

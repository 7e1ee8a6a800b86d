namespace Zalravel.MemoCard.Views.Learn.Controls.FlipViews {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlipViewQuestionNormalSystem : ContentView {
        
        public FlipViewQuestionNormalSystem() {
            this.InitializeComponent();
        }
    }
}

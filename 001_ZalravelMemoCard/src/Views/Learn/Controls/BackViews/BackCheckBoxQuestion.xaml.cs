/*
 * A Grid whose children come from compiled XAML; its constructor just loads that markup.
 */
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Essentials;
using Zalravel.MemoCard.ViewModels.Base;

namespace Zalravel.MemoCard.Views.Learn.Controls.BackViews {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BackCheckBoxQuestion : Grid
    {
        public BackCheckBoxQuestion()
        {
            // Creates the XAML-declared children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}

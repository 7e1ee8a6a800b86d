/*
 * A Grid whose content comes entirely from its XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.FrontViews {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FrontCheckBoxQuestion : Grid {

        public FrontCheckBoxQuestion() {
            // Builds the children declared in the XAML; without it the grid stays empty.
            InitializeComponent();
        }
    }
}

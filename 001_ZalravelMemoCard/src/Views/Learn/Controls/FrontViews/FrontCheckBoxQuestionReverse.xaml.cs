/*
 * A Grid whose content comes entirely from its XAML, compiled at build time.
 */
using Xamarin.Forms;                      
using Xamarin.Forms.Xaml;                 

namespace Zalravel.MemoCard.Views.Learn.Controls.FrontViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FrontCheckBoxQuestionReverse : Grid
    {
        public FrontCheckBoxQuestionReverse()
        {
            // Loads the children declared in the XAML; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}

/*
 * A Xamarin.Forms button whose look is set in its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowQuestionButton : Button
    {
        public ShowQuestionButton()
        {
            // Builds the XAML-defined content; anything the markup sets stays unset before this
            // call.
            InitializeComponent();
        }
        
    }
}

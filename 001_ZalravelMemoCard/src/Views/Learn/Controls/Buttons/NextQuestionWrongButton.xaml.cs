/*
 * A Xamarin.Forms button whose look and content come from its XAML, compiled ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NextQuestionWrongButton : Button
    {
        public NextQuestionWrongButton()
        {
            // Applies the XAML-declared properties; without this call it is a plain default
            // Button.
            InitializeComponent();
        }
    }
}

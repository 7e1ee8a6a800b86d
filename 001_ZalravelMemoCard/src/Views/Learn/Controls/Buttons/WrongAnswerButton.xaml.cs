/*
 * A Xamarin.Forms button whose appearance comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Zalravel.MemoCard.Views.Learn.Controls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WrongAnswerButton : Button
    {
        public WrongAnswerButton()
        {
            // Applies the XAML-defined properties to this button.
            InitializeComponent();
        }
    }
}

/*
 * Xamarin.Forms button whose appearance comes from its companion XAML markup, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CorrectAnswerButton : Button
    {
        public CorrectAnswerButton()
        {
            // Applies the settings from the XAML markup; without this call the control stays a
            // plain default Button.
            InitializeComponent();
        }
    }
}

/*
 * A Xamarin.Forms button subclass whose settings come from its XAML, compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NextQuestionCorrectButton : Xamarin.Forms.Button
    {
        public NextQuestionCorrectButton()
        {
            // Applies the XAML-defined properties; without this call the button keeps the base
            // Button defaults.
            InitializeComponent();
        }
    }
}

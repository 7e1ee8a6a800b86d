/*
 * Button subclass whose look is set by its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews.UIControls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cancel : Button
    {
        public Cancel()
        {
            // Applies the settings declared in the XAML.
            InitializeComponent();
        }
    }
}

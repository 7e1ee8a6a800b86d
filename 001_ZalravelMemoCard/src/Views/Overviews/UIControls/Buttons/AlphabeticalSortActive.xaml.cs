/*
 * Button subclass whose look comes wholly from its compiled XAML markup, with no logic in code.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews.UIControls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlphabeticalSortActive : Button
    {
        public AlphabeticalSortActive()
        {
            // Applies the XAML-declared properties to this instance.
            InitializeComponent();
        }
    }
}

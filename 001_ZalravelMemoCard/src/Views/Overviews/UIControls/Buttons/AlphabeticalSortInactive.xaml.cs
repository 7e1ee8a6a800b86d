/*
 * Button subclass styled only by its compiled XAML, with no logic in code.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews.UIControls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlphabeticalSortInactive : Button
    {
        public AlphabeticalSortInactive()
        {
            // Builds the button from its XAML definition.
            InitializeComponent();
        }
    }
}

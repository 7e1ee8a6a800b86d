/*
 * Button subclass styled by its paired XAML, which is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews.UIControls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewestSortActive : Button
    {
        public NewestSortActive()
        {
            // Builds the button from its XAML.
            InitializeComponent();
        }
    }
}

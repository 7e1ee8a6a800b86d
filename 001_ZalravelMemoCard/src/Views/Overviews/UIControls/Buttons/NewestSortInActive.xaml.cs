/*
 * Code-behind for a Button subclass whose look and settings are declared in build-time compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews.UIControls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewestSortInActive : Button
    {
		public NewestSortInActive()
		{
			// Applies the properties declared in the XAML to this button.
			InitializeComponent();
		}
	}
}

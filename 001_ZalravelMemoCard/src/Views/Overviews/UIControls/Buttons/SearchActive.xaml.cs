/*
 * Code-behind for a Button subclass whose look and settings are declared in build-time compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews.UIControls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchActive : Button
    {
		public SearchActive()
		{
			// Without this call, none of the XAML-declared properties are set on the button.
			InitializeComponent();
		}
	}
}

/*
 * Button subclass configured by its XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.Buttons
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CheckAnswerButton : Button
	{
		public CheckAnswerButton()
		{
			// Applies the XAML-declared settings to this button.
			InitializeComponent();
		}
	}
}

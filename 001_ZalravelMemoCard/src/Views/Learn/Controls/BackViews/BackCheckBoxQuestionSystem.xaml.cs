/*
 * Code-behind for a Grid whose content is declared in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.ViewModels.Base;

namespace Zalravel.MemoCard.Views.Learn.Controls.BackViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BackCheckBoxQuestionSystem : Grid
	{
		public BackCheckBoxQuestionSystem()
		{
			// Builds the XAML-declared children; without this call the grid has none of them.
			InitializeComponent();
		}
	}
}

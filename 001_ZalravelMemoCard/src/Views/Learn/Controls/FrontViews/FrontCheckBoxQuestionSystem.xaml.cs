/*
 * Code-behind for a Grid-derived view whose constructor only loads its XAML layout.
 */
using DLToolkit.Forms.Controls;
using Zalravel.MemoCard.Controls.CheckBox.CustomControls;
using Zalravel.MemoCard.Controls.CheckBox.ViewModel;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.FrontViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FrontCheckBoxQuestionSystem : Grid
	{
		public FrontCheckBoxQuestionSystem ()
		{
			// Builds the children declared in the XAML, compiled ahead of time as the
			// XamlCompilation attribute requests; named elements in the markup are null until this
			// call runs.
			InitializeComponent ();
		}
	}
}

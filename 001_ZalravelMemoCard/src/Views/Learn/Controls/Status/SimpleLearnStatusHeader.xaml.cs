/*
 * Status header of the simple learn pages; its content comes only from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.Status
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleLearnStatusHeader : StackLayout
    {
        public SimpleLearnStatusHeader()
        {
            InitializeComponent();
        }
    }
}

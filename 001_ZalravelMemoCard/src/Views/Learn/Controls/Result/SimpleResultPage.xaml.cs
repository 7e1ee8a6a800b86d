/*
 * Code-behind for a Xamarin.Forms content view whose layout is defined in build-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.Result
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleResultPage : ContentView
    {
        public SimpleResultPage()
        {
            // Builds the elements declared in the paired XAML file.
            InitializeComponent();
        }
    }
}

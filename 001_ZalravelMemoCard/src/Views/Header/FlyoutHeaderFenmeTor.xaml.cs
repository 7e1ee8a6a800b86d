/*
 * Code-behind for a view whose layout comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Header
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlyoutHeaderFenmeTor
    {
        public FlyoutHeaderFenmeTor()
        {
            // Creates the controls declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}

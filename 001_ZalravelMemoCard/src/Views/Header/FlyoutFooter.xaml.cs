/*
 * Xamarin.Forms content view whose layout is defined in XAML that is compiled at build time.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Header
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlyoutFooter : ContentView
    {
        public FlyoutFooter()
        {
            // Builds the XAML-declared child elements; without it the view stays empty.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a Xamarin.Forms Button whose appearance comes from its XAML, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews.UIControls.Buttons {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SearchInActive : global::Xamarin.Forms.Button {
        
        public SearchInActive() {
            // Applies the XAML-defined properties; without this call the button keeps plain Button
            // defaults.
            InitializeComponent();
        }
    }
}

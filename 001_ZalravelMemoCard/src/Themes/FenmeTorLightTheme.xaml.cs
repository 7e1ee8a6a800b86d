/*
 * Code-behind that loads this theme's resources from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Themes {
    public partial class FenmeTorLightTheme : ResourceDictionary {
        public FenmeTorLightTheme() {
            InitializeComponent();
        }
    }
}

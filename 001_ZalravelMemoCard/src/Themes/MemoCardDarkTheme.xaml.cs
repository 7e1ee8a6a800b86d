/*
 * Resource dictionary whose constructor loads the resources declared in its paired XAML.
 */
using Xamarin.Forms;

namespace Zalravel.MemoCard.Themes
{
    public partial class MemoCardDarkTheme : global::Xamarin.Forms.ResourceDictionary
    {
        
        public MemoCardDarkTheme()
        {
            // Without this call the dictionary stays empty.
            this.InitializeComponent();
        }
    }
}

/*
 * Backs a XAML resource dictionary whose constructor loads its markup-defined resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Themes
{
    public partial class FenmeTorDarkTheme : ResourceDictionary
    {
        public FenmeTorDarkTheme()
        {
            InitializeComponent();
        }
    }
}

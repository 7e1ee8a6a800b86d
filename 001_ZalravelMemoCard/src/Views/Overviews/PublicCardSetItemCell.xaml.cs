using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews
{
    /// <summary>
    /// Row of the public card set list; its commands bind to the PublicCardSetViewModel of the page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PublicCardSetItemCell : ViewCell
    {
        public PublicCardSetItemCell()
        {
            InitializeComponent();
        }
    }
}

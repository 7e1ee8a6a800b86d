using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivateCardSetPage : ContentPage
    {
    }
}

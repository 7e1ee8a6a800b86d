using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Core.Hosts.Settings;
using Zalravel.MemoCard.ViewModels.Overview;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PublicCardSetPage : ContentPage
    {
    }
}

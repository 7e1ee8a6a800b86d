/*
 * Builds the page from its XAML at runtime, then connects the CardSetListView field to the list
 * view that the XAML declares.
 */
using Zalravel.MemoCard.ViewModels.Overview;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews
{
    public partial class PrivateCardSetPage : ContentPage
    {
        private void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::Zalravel.MemoCard.Views.Overviews.PrivateCardSetPage));
            // The lookup has to follow LoadFromXaml, because the names only exist once the XAML
            // has been loaded.
            CardSetListView = this.FindByName<global::Xamarin.Forms.ListView>("CardSetListView");
        }
    }
}

using Xamarin.Forms;

namespace Zalravel.MemoCard
{
    public partial class AppShell : Xamarin.Forms.Shell
    {
    }
}

/*
 * A WebView subclass that adds no members of its own.
 */
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls.WebView
{
    public class AutoSizeWebView : Xamarin.Forms.WebView
    {
        public AutoSizeWebView()
        {
        }
    }
}

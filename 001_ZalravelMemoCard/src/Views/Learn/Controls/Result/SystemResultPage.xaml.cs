/*
 * Backs a XAML-defined page whose markup is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.Result;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SystemResultPage
{
    public SystemResultPage()
    {
        // Builds the controls declared in the XAML.
        InitializeComponent();
    }
}

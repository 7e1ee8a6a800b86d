/*
 * Defines a Button subclass whose appearance comes from its paired XAML, which is compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SkipButton : Button
    {
        public SkipButton()
        {
            // Loads the markup from the XAML; without this call, none of its settings apply.
            InitializeComponent();
        }
    }
}

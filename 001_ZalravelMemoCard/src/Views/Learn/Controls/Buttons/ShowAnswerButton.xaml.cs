using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Controls.Buttons
{
    /// <summary>
    /// Button for showing the answer with FontAwesome icon.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowAnswerButton : Button
    {
        /// <summary>
        /// All appearance, caption and icon are declared in the XAML; this class adds no behaviour.
        /// </summary>
        public ShowAnswerButton()
        {
            // Applies the XAML properties; theme colours use DynamicResource, so they follow later
            // theme changes.
            InitializeComponent();
        }
    }
}

/*
 * Gives a signed-out screen three commands that navigate through Shell routes: to the login page,
 * to registration under login, and to the public card sets list.
 */
using Zalravel.MemoCard.ViewModels.Base;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels
{
    public class NotLoggedInViewModel
    {
        /// <summary>
        /// The "//" prefix makes each route absolute from the Shell root, and every read of these
        /// properties builds a new command.
        /// </summary>
        public IAsyncCommand ExecuteLoginPage => new AsyncCommand(LoginPageAsync);
        public IAsyncCommand ExecuteRegisterPage => new AsyncCommand(RegisterPageAsync);
        public IAsyncCommand ExecutePublicCardSetPage => new AsyncCommand(PublicCardSetPageAsync);

        private async Task LoginPageAsync()
        {
            await Shell.Current.GoToAsync("//Login");
        }

        private async Task PublicCardSetPageAsync()
        {
            await Shell.Current.GoToAsync("//CardSet/Public/CardSets");
        }

        private async Task RegisterPageAsync()
        {
            await Shell.Current.GoToAsync("//Login/Registration");
        }
    }
}

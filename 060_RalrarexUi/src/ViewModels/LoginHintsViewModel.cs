/*
 * A dialog screen titled for a failed login, with a Close action that asks the screen to close
 * itself.
 */
using System.Threading.Tasks;
using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels
{
    public class LoginHintsViewModel : Screen
    {
        public LoginHintsViewModel()
        {
            DisplayName = "Login failed";
        }

        public async Task Close()
        {
            await TryCloseAsync();
        }
    }
}

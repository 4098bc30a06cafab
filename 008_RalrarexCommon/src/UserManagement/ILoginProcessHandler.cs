/*
 * Login dialog contract: Show returns the user's choice as a LoginResult, and ShowInfoDialog
 * displays a message.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.UserManagement
{
    public enum LoginResult
    {
        Exit,
        Registration,
        Login,
        Cancel,
        OfflineAccountRequest
    }

    public interface ILoginProcessHandler
    {
        Task<LoginResult> Show();
        Task ShowInfoDialog(string message);
    }
}

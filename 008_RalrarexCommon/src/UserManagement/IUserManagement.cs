/*
 * Tracks the current MSAL account and offers silent login, login by client id and logout.
 */
using System.Threading.Tasks;
using Microsoft.Identity.Client;

namespace Ralrarex.Common.UserManagement
{
    public interface IUserManagement
    {
        IAccount CurrentUser { get; }
        Task<bool> LoginSilent();
        Task<bool> Login(string clientId);
        Task Logout();
    }
}

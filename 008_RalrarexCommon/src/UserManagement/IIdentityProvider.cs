/*
 * Identity provider contract with account type, client id and icon resource key, plus interactive
 * login, silent login and logout.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.UserManagement
{
    public interface IIdentityProvider
    {
        string AccountType { get; }
        string ClientId { get; }
        string IconResourceKey { get; }
        Task<RalrarexAccount> Login();
        Task<RalrarexAccount> LoginSilent();
        Task Logout();
    }
}

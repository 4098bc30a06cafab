/*
 * Offline login contract that returns an account and can show a message when no token exists.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.UserManagement
{
    public interface IOfflineLoginHandler
    {
        Task<RalrarexAccount> Login();
        Task ShowMessageTokenDoesNotExist();
    }
}

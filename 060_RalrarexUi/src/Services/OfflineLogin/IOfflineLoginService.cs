using System.Threading.Tasks;
using Ralrarex.Common.UserManagement;

namespace Ralrarex.Ui.Services.OfflineLogin;

public interface IOfflineLoginService
{
    /// <summary>
    /// Signs in with an offline login token of this machine: success, the account, and the message
    /// to show on failure.
    /// </summary>
    Task<(bool, RalrarexAccount?, string)> TryLoginAsync(string username, string password);
}

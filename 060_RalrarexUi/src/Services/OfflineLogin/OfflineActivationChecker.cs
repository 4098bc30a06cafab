using Ralrarex.Common.UserManagement;

namespace Ralrarex.Ui.Services.OfflineLogin;

/// <summary>
/// Offline login is active on a machine that holds offline login tokens.
/// </summary>
public class OfflineActivationChecker : IOfflineActivationChecker
{
    private readonly IOfflineTokenInfo _offlineTokenInfo;

    public OfflineActivationChecker(IOfflineTokenInfo offlineTokenInfo)
    {
        _offlineTokenInfo = offlineTokenInfo;
    }

    public bool IsOfflineLoginActive()
    {
        return _offlineTokenInfo.TokenExists();
    }
}

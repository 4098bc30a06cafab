using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.UserManagement;
using Ralrarex.Ui.ViewModels;

namespace Ralrarex.Ui.Services.OfflineLogin;

/// <summary>
/// Signs in with an offline login token of this machine, through the offline login dialog.
/// </summary>
public class OfflineIdentityProvider : IIdentityProvider
{
    public const string OfflineClientId = "offline";

    private readonly Func<OfflineLoginViewModel> _offlineLoginFactory;
    private readonly IWindowManager _windowManager;

    public OfflineIdentityProvider(IWindowManager windowManager, Func<OfflineLoginViewModel> offlineLoginFactory)
    {
        _windowManager = windowManager;
        _offlineLoginFactory = offlineLoginFactory;
    }

    public string AccountType => "offline";

    public string ClientId => OfflineClientId;

    public string IconResourceKey => "Icon_Offline";

    /// <summary>
    /// The account of the token that matched, or null when the dialog was left.
    /// </summary>
    public async Task<RalrarexAccount> Login()
    {
        var offlineLogin = _offlineLoginFactory();
        await _windowManager.ShowDialogAsync(offlineLogin);
        return offlineLogin.Account;
    }

    public Task<RalrarexAccount> LoginSilent()
    {
        return Task.FromResult<RalrarexAccount>(null);
    }

    public Task Logout()
    {
        return Task.CompletedTask;
    }
}

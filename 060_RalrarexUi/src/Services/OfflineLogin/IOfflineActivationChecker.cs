namespace Ralrarex.Ui.Services.OfflineLogin;

public interface IOfflineActivationChecker
{
    /// <summary>
    /// True when this machine is set up for offline login.
    /// </summary>
    bool IsOfflineLoginActive();
}

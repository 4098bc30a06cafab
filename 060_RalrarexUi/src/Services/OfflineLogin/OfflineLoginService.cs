/*
 * Logs a user in without the online service by checking the entered username and password against
 * offline token files. Each file is loaded as XML and its signature checked through
 * IOfflineLoginTokenVerifier. The verified user must match the email, the salted password hash and
 * this machine's system ID. The result tuple holds a success flag, the account on success and a
 * message for the caller. Dialogs shown through IWindowManager report missing tokens, all tokens
 * invalid, or an expiry within 30 days.
 */
using System.Threading.Tasks;
using Ralrarex.Common.Logging;
using Ralrarex.Ui.Models;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.UserManagement;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using Microsoft.Identity.Client;

namespace Ralrarex.Ui.Services.OfflineLogin;

public class OfflineLoginService : IOfflineLoginService
{
    private static readonly ILogger Logger = Logger<OfflineLoginService>.Create();
    private readonly IOfflineTokenInfo _offlineTokenInfo;
    private readonly IOfflineLoginTokenVerifier _offlineTokenVerifier;
    private readonly ISystemIdGenerator _systemIdGenerator;
    private readonly IWindowManager _windowManager;

    public OfflineLoginService(IOfflineTokenInfo offlineTokenInfo, IOfflineLoginTokenVerifier offlineTokenVerifier,
        ISystemIdGenerator systemIdGenerator, IWindowManager windowManager)
    {
        _offlineTokenInfo = offlineTokenInfo;
        _offlineTokenVerifier = offlineTokenVerifier;
        _systemIdGenerator = systemIdGenerator;
        _windowManager = windowManager;
    }

    /// <summary>
    /// The missing-token dialog only informs the user; the search below runs in either case.
    /// </summary>
    public async Task<(bool, RalrarexAccount?, string)> TryLoginAsync(string username, string password)
    {
        if (!_offlineTokenInfo.TokenExists())
        {
            await ShowNoLoginsDialog();
        }

        return await TryLoginInternalAsync(username, password);
    }

    private async Task<(bool, RalrarexAccount?, string)> TryLoginInternalAsync(string username, string password)
    {
        var existsValidToken = false;
        // The first file that both verifies and matches the credentials decides the result, and
        // later files are not read. existsValidToken separates "no file verified" from "wrong
        // credentials".
        foreach (var offlineLoginFileInfo in _offlineTokenInfo.GetOfflineTokens())
        {
            // && short-circuits, so CanLogin runs only after verification succeeded and
            // offlineUser is set.
            if (IsLoginTokenValid(offlineLoginFileInfo, out var offlineUser, ref existsValidToken) &&
                CanLogin(username, password, offlineUser!))
            {
                // An expired match ends the search with a message even if later files remain.
                if (offlineUser!.ExpirationDate < DateTime.UtcNow)
                {
                    return (false, null, "Your login is expired, please contact support@vendor.example to request new offline login.");
                }

                // The warning dialog is awaited before the account is returned.
                await CheckOfflineUserExpiration(offlineUser);

                var account = new RalrarexAccount(username, Environment.MachineName, new(username), "offline");
                return (true, account, string.Empty);
            }
        }

        // This case returns an empty message because the dialog has already told the user.
        if (!existsValidToken)
        {
            await ShowInvalidLoginsDialog();
            return (false, null, string.Empty);
        }

        return (false, null, "Wrong username or password.");
    }

    private bool CanLogin(string username, string password, OfflineUser offlineUser)
    {
        // Hashed with a fixed salt and compared with the stored Password; a null hash never
        // matches. Requiring the system ID to equal MachineFingerPrint ties each token to one
        // machine.
        var passwordHash = HashCalculator.GetHashString(password, Constants.OfflineLoginHashSalt);

        return username == offlineUser.UserEmail && passwordHash != null && passwordHash == offlineUser.Password &&
               _systemIdGenerator.GetSystemId() == offlineUser.MachineFingerPrint;
    }

    private async Task CheckOfflineUserExpiration(OfflineUser offlineUser)
    {
        // Days truncates: 30 days 23 hours gives 30 and shows the warning, while 31 days 1 hour
        // gives 31 and does not.
        var tokenExpirationDays = offlineUser.ExpirationDate.Subtract(DateTime.UtcNow).Days;
        if (tokenExpirationDays <= 30)
        {
            var daysText = tokenExpirationDays > 1 ? "days" : "day";
            var dialog = new DialogViewModel("Login expiration soon",
                $"Your offline login will expire in {tokenExpirationDays} {daysText} ({offlineUser.ExpirationDate:d.M.yyyy}). \nPlease contact support@vendor.example to request new offline login.",
                DialogSize.Large,
                DefaultButtons.Ok);
            // The log entry is written only after the user closes the dialog.
            await _windowManager.ShowWindowAsync(dialog);
            Logger.Info(
                $"Offline login for user {offlineUser.UserEmail} will expire in {tokenExpirationDays} {daysText} ({offlineUser.ExpirationDate:d.M.yyyy}).");
        }
    }

    private async Task ShowInvalidLoginsDialog()
    {
        await _windowManager.ShowWindowAsync(
            new DialogViewModel("Invalid logins", "Offline logins are invalid.", DialogSize.Large,
                DefaultButtons.Ok));
        Logger.Warning("Offline logins are invalid.");
    }

    private async Task ShowNoLoginsDialog()
    {
        await _windowManager.ShowWindowAsync(
            new DialogViewModel("No logins", "No offline logins available.", DialogSize.Large,
                DefaultButtons.Ok));
        Logger.Error(new FileNotFoundException("No offline tokens found."), "No offline tokens found.");
    }

    /// <summary>
    /// XmlDocument.Load throws on a missing or malformed file, and nothing here catches it. The
    /// flag is only ever OR-ed, so once true it stays true.
    /// </summary>
    private bool IsLoginTokenValid(FileInfo offlineLoginFileInfo, out OfflineUser? offlineUser, ref bool existsValidToken)
    {
        var xmlDoc = new System.Xml.XmlDocument();
        xmlDoc.Load(offlineLoginFileInfo.FullName);

        var result = _offlineTokenVerifier.TryVerifyOfflineLoginToken(xmlDoc, out offlineUser);
        existsValidToken = existsValidToken || result;

        return result;
    }
}

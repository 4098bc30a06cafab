using System.Security.Cryptography;
using System.Xml;
using Ralrarex.Common.UserManagement;

namespace Ralrarex.Ui.Services.OfflineLogin;

/// <summary>
/// Offline login is active on a machine that holds an offline login token signed by one of the
/// support's certificates; a token that does not verify counts for nothing.
/// </summary>
public class OfflineActivationChecker : IOfflineActivationChecker
{
    private readonly IOfflineTokenInfo _offlineTokenInfo;
    private readonly IOfflineLoginTokenVerifier _offlineLoginTokenVerifier;

    public OfflineActivationChecker(IOfflineTokenInfo offlineTokenInfo, IOfflineLoginTokenVerifier offlineLoginTokenVerifier)
    {
        _offlineTokenInfo = offlineTokenInfo;
        _offlineLoginTokenVerifier = offlineLoginTokenVerifier;
    }

    public bool IsOfflineLoginActive()
    {
        return _offlineTokenInfo.GetOfflineTokens().Any(IsSigned);
    }

    private bool IsSigned(FileInfo token)
    {
        try
        {
            var document = new XmlDocument();
            document.Load(token.FullName);
            return _offlineLoginTokenVerifier.TryVerifyOfflineLoginToken(document, out _);
        }
        catch (Exception e) when (e is IOException or XmlException or CryptographicException)
        {
            return false;
        }
    }
}

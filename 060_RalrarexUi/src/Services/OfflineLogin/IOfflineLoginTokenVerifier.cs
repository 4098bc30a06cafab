using System.Xml;
using Ralrarex.Ui.Models;

namespace Ralrarex.Ui.Services.OfflineLogin;

public interface IOfflineLoginTokenVerifier
{
    /// <summary>
    /// True and the token's user when the document's signature verifies.
    /// </summary>
    bool TryVerifyOfflineLoginToken(XmlDocument xmlDoc, out OfflineUser? offlineUser);
}

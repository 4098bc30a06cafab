/*
 * Checks an offline login token's XML signature against the certificates in
 * Assets/DigitalCertificates. On success it deserializes the document into an OfflineUser. One
 * certificate that validates the signature is enough.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Serialization;
using Ralrarex.Ui.Models;

namespace Ralrarex.Ui.Services.OfflineLogin;

public class OfflineLoginTokenVerifier : IOfflineLoginTokenVerifier
{
    public bool TryVerifyOfflineLoginToken(XmlDocument xmlDoc, out OfflineUser? offlineUser)
    {
        if (xmlDoc == null)
        {
            throw new ArgumentException(null, nameof(xmlDoc));
        }

        offlineUser = null;
        var xmlSignature = GetXmlSignature(xmlDoc);
        // Certificates are tried newest first, and Any stops at the first success. With
        // verifySignatureOnly set to true, only the signature is checked, not the certificate
        // chain. No .cer files means false.
        var signatureVerified = GetDigitalCertificates()
            .Select(fileInfo => new X509Certificate2(fileInfo.FullName))
            .Select(certificate => xmlSignature.CheckSignature(certificate, true)).Any(signatureVerified => signatureVerified);

        if (signatureVerified)
        {
            offlineUser = GetOfflineUserFromXml(xmlDoc);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Saves the whole document to text so XmlSerializer reads it from its root, which must map to
    /// OfflineUser.
    /// </summary>
    private static OfflineUser GetOfflineUserFromXml(XmlDocument xmlDoc)
    {
        string xmlString;

        using (var stringWriter = new StringWriter())
        {
            xmlDoc.Save(stringWriter);
            xmlString = stringWriter.ToString();
        }

        var serializer = new XmlSerializer(typeof(OfflineUser));
        using var reader = new StringReader(xmlString);
        return (OfflineUser) serializer.Deserialize(reader)!;
    }

    private static IOrderedEnumerable<FileInfo> GetDigitalCertificates()
    {
        // The relative path resolves against the current working directory.
        var directory = new DirectoryInfo(Path.Combine("Assets", "DigitalCertificates"));
        return directory.GetFiles("*.cer", SearchOption.TopDirectoryOnly).OrderByDescending(f => f.CreationTimeUtc);
    }

    private static SignedXml GetXmlSignature(XmlDocument xmlDoc)
    {
        var xmlSignature = new SignedXml(xmlDoc);
        // Only the first Signature element is used; none at all throws instead of returning false.
        var nodeList = xmlDoc.GetElementsByTagName(nameof(Signature));
        if (nodeList.Count <= 0)
        {
            throw new CryptographicException("Verification failed: No Signature was found in the document.");
        }

        xmlSignature.LoadXml((XmlElement) nodeList[0]!);
        return xmlSignature;
    }
}

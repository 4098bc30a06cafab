using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Autofac;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Services;
using Ralrarex.Common.Utils;
using Ralrarex.Tests.Common;
using Ralrarex.Ui.Models;
using Ralrarex.Ui.Services.OfflineLogin;
using Ralrarex.Ui.ViewModels;
using Xunit;

namespace Ralrarex.Tests.Ui
{
    /// <summary>
    /// Offline login with a signed token of this machine. The test signs its tokens with a
    /// certificate of its own, put where the program looks for the support's certificates.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class OfflineLoginTests : IDisposable
    {
        private const string User = "jane@example.com";
        private const string Password = "right password";
        private readonly string _certificateFolder = Path.Combine(Environment.CurrentDirectory, "Assets", "DigitalCertificates");
        private readonly string _tokenFolder = Path.Combine(new DefaultPathConfiguration().DataPath, OfflineTokenInfo.FolderName);
        private readonly RSA _key = RSA.Create(2048);

        public OfflineLoginTests()
        {
            var request = new CertificateRequest("CN=Offline login test", _key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            Directory.CreateDirectory(_certificateFolder);
            File.WriteAllBytes(Path.Combine(_certificateFolder, "test.cer"), certificate.Export(X509ContentType.Cert));
            Directory.CreateDirectory(_tokenFolder);
        }

        public void Dispose()
        {
            Directory.Delete(_certificateFolder, true);
            Directory.Delete(_tokenFolder, true);
            _key.Dispose();
        }

        [Fact]
        public async Task WrongPasswordAndExpiredTokenAreRefused()
        {
            using var container = StartTests.BuildContainer();
            // A token that is not signed does not set the machine up for offline login.
            File.WriteAllText(Path.Combine(_tokenFolder, "unsigned.xml"), "<OfflineUser />");
            Assert.False(container.Resolve<IOfflineActivationChecker>().IsOfflineLoginActive());
            File.Delete(Path.Combine(_tokenFolder, "unsigned.xml"));
            WriteToken("valid.xml", DateTime.UtcNow.AddDays(90));
            Assert.True(container.Resolve<IOfflineActivationChecker>().IsOfflineLoginActive());

            var login = container.Resolve<OfflineLoginViewModel>();
            login.Username = User;
            login.Password = "wrong password";
            await login.Login();
            Assert.Null(login.Account);
            Assert.Equal("Wrong username or password.", login.LoginError);

            File.Delete(Path.Combine(_tokenFolder, "valid.xml"));
            WriteToken("expired.xml", DateTime.UtcNow.AddDays(-1));
            login.Password = Password;
            await login.Login();
            Assert.Null(login.Account);
            Assert.Contains("expired", login.LoginError);
        }

        /// <summary>
        /// A token as the support makes it: the user, the salted hash of the password, this
        /// machine's fingerprint and the expiry, signed (enveloped XML signature).
        /// </summary>
        private void WriteToken(string fileName, DateTime expirationDate)
        {
            var user = new OfflineUser
            {
                UserEmail = User,
                Password = HashCalculator.GetHashString(Password, Ralrarex.Ui.Constants.OfflineLoginHashSalt),
                MachineFingerPrint = new DefaultSystemIdGenerator().GetSystemId(),
                ExpirationDate = expirationDate
            };
            var document = new XmlDocument();
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(OfflineUser)).Serialize(writer, user);
                document.LoadXml(writer.ToString());
            }

            var signedXml = new SignedXml(document) { SigningKey = _key };
            var reference = new Reference(string.Empty);
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(reference);
            signedXml.ComputeSignature();
            document.DocumentElement!.AppendChild(document.ImportNode(signedXml.GetXml(), true));
            document.Save(Path.Combine(_tokenFolder, fileName));
        }
    }
}

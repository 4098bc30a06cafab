using System;
using System.IO;
using Autofac;
using Ralrarex.Common.Configuration;
using Ralrarex.Tests.Common;
using Ralrarex.Ui.Services.OfflineLogin;
using Xunit;

namespace Ralrarex.Tests.Ui
{
    /// <summary>
    /// Offline login is set up only by a token signed by one of the support's certificates, which
    /// are not in the tree: what runs behind that check.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class OfflineLoginTests : IDisposable
    {
        private readonly string _certificateFolder = Path.Combine(Environment.CurrentDirectory, "Assets", "DigitalCertificates");
        private readonly string _tokenFolder = Path.Combine(new DefaultPathConfiguration().DataPath, OfflineTokenInfo.FolderName);

        public OfflineLoginTests()
        {
            Directory.CreateDirectory(_tokenFolder);
        }

        public void Dispose()
        {
            if (Directory.Exists(_certificateFolder))
            {
                Directory.Delete(_certificateFolder, true);
            }

            Directory.Delete(_tokenFolder, true);
        }

        [Fact]
        public void UnsignedTokenSetsNoOfflineLoginWithOrWithoutCertificateFolder()
        {
            using var container = StartTests.BuildContainer();
            File.WriteAllText(Path.Combine(_tokenFolder, "unsigned.xml"), "<OfflineUser />");

            // No certificate folder: the verifier cannot read one.
            Assert.False(container.Resolve<IOfflineActivationChecker>().IsOfflineLoginActive());

            // A certificate folder with no certificate in it.
            Directory.CreateDirectory(_certificateFolder);
            Assert.False(container.Resolve<IOfflineActivationChecker>().IsOfflineLoginActive());
        }
    }
}

/*
 * Tests path selection and the configuration service against the temporary app-data folder that
 * the collection fixture creates, so every expected path is built from the fixture's Root with its
 * "local" and "roaming" subfolders. The legacy flag is static and shared by the whole collection,
 * and the fixture's Dispose also clears it. The constructor therefore clears it before each test,
 * whatever an earlier test left behind. Each service is built from a DefaultPathConfiguration and
 * a ConfigNamingConvention, so stored files land below local/Ralrarex/Configuration.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Configuration.Exceptions;
using Ralrarex.Common.IoLink.Configuration;
using Xunit;

namespace Ralrarex.Tests.Common
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, which these tests need because
    /// they change the same static flag and process-wide environment variables.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class ConfigurationTests
    {
        private readonly AppDataFolder _appData;

        public ConfigurationTests(AppDataFolder appData)
        {
            _appData = appData;
            // TmgServerLoggingTests sets this flag to true in the same collection, so it is reset
            // here before each test.
            PathConfiguration.UseLegacyAppDataFolder = false;
        }

        /// <summary>
        /// The Guid becomes the first part of the stored file's name, and Location gives the
        /// folders below Configuration, which appear as "IoLinkMasters" and "Test" in the expected
        /// path.
        /// </summary>
        [Guid("0D0B8C7E-31A4-4C55-9B59-6E1A2F7B5C11")]
        public class PortConfiguration : IConfigurationObject
        {
            public static string Location => @"IoLinkMasters\Test";

            /// <summary>
            /// GetConfig returns this default of 8889 where no file is stored for the requested
            /// key.
            /// </summary>
            [DefaultValue(8889)] public int Port { get; set; }
        }

        /// <summary>
        /// It has its own Guid and no members, and serves only as the wrong target type for Import.
        /// </summary>
        [Guid("5A9F1E22-7C0D-4E8B-A3C6-2B4D6F8E0A13")]
        public class OtherConfiguration : IConfigurationObject
        {
        }

        [Fact]
        public void DataAndLogsMoveToTheRoamingFolderInLegacyMode()
        {
            // A single paths object is read after each change of the flag, and both readings are
            // expected to differ, so DataPath must honour the flag at each read.
            var paths = new DefaultPathConfiguration();

            PathConfiguration.UseLegacyAppDataFolder = false;
            Assert.Equal(Path.Combine(_appData.Root, "local", "Ralrarex"), paths.DataPath);

            PathConfiguration.UseLegacyAppDataFolder = true;
            Assert.Equal(Path.Combine(_appData.Root, "roaming", "Ralrarex"), paths.DataPath);
            Assert.Equal(Path.Combine(_appData.Root, "roaming", "Ralrarex", "Logs"), paths.LogPath);
        }

        [Fact]
        public void ConfigIsStoredPerKeyBelowItsLocationAndDefaultsWhereNoneIsStored()
        {
            // A config stored under a key goes to a file named from the type's Guid, an
            // underscore, the key and ".json".
            var service = new ConfigurationService(new DefaultPathConfiguration(), new ConfigNamingConvention(), null);

            Assert.Equal(8889, service.GetConfig<PortConfiguration>().Port);
            Assert.False(service.HasConfig<PortConfiguration>("master1"));

            service.SetConfig(new PortConfiguration { Port = 4711 }, "master1");

            var file = Path.Combine(_appData.Root, "local", "Ralrarex", "Configuration", "IoLinkMasters", "Test",
                "0D0B8C7E-31A4-4C55-9B59-6E1A2F7B5C11_master1.json");
            Assert.True(File.Exists(file));
            var stored = service.GetConfig<PortConfiguration>("master1");
            Assert.Equal(4711, stored.Port);
            // After a keyed value is stored, the unkeyed config still returns the default, so the
            // two keys do not share a file.
            Assert.Equal(8889, service.GetConfig<PortConfiguration>().Port);

            // Only the object read back is passed, yet the entry for "master1" must be gone
            // afterwards.
            service.RemoveConfig(stored);
            Assert.False(service.HasConfig<PortConfiguration>("master1"));
        }

        [Fact]
        public void AStoredPortModeIsReadBackAfterARestart()
        {
            var config = new PortsConfiguration();
            config.Modes["Ralrarex.Plugins.IoLinkMasters.Lorsavo.PortApi"] = "Streaming";
            new ConfigurationService(new DefaultPathConfiguration(), new ConfigNamingConvention(), null).SetConfig(config);

            // A second service gets the value only from the file written by the first, which is
            // how a restart of the program behaves.
            var restarted = new ConfigurationService(new DefaultPathConfiguration(), new ConfigNamingConvention(), null);

            Assert.Equal("Streaming", restarted.GetConfig<PortsConfiguration>().Modes["Ralrarex.Plugins.IoLinkMasters.Lorsavo.PortApi"]);
        }

        [Fact]
        public void ImportRefusesAFileOfAnotherConfigurationType()
        {
            var service = new ConfigurationService(new DefaultPathConfiguration(), new ConfigNamingConvention(), null);
            var file = Path.Combine(_appData.Root, "export.json");
            // Root already exists from the fixture, and CreateDirectory does nothing for a folder
            // that exists.
            Directory.CreateDirectory(_appData.Root);

            service.Export(new PortConfiguration { Port = 1 }, file);

            Assert.Equal(1, service.Import<PortConfiguration>(file).Port);
            // The exported file records its configuration type, so importing it as another type
            // throws instead of returning an empty object.
            Assert.Throws<ConfigurationWrongDataTypeException>(() => service.Import<OtherConfiguration>(file));
        }
    }
}

using System;
using System.IO;
using Ralrarex.Common.Configuration;
using Xunit;

namespace Ralrarex.Tests.Common
{
    /// <summary>
    /// Points the user's app-data folders (XDG folders on Linux) at a fresh temporary folder for
    /// the tests of one collection, and puts them back afterwards.
    /// </summary>
    public sealed class AppDataFolder : IDisposable
    {
        private readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string _oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public AppDataFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), "ralrarex-tests-" + Guid.NewGuid().ToString("N"));
            // The program's folders exist where it runs; GetFolderPath answers only for existing ones.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Root, "roaming")).FullName);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Root, "local")).FullName);
        }

        public string Root { get; }

        public void Dispose()
        {
            PathConfiguration.UseLegacyAppDataFolder = false;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _oldDataHome);
            if (Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
        }
    }

    [CollectionDefinition(Name)]
    public class AppDataCollection : ICollectionFixture<AppDataFolder>
    {
        public const string Name = "App data folder";
    }
}

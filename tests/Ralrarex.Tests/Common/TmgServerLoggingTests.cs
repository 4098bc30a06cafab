/*
 * Sets up logging the way the TMG server does, writes one message below the chosen level and one
 * at it, and reads back the single file that results. The expected folder is built from the
 * fixture's roaming subfolder, so this test depends on the legacy flag being set before Configure.
 * It leaves the flag set, and the fixture's Dispose clears it again.
 */
using System.IO;
using System.Linq;
using log4net;
using log4net.Core;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Logging;
using Xunit;

namespace Ralrarex.Tests.Common
{
    [Collection(AppDataCollection.Name)]
    public class TmgServerLoggingTests
    {
        private readonly AppDataFolder _appData;

        public TmgServerLoggingTests(AppDataFolder appData)
        {
            _appData = appData;
        }

        /// <summary>
        /// As the TMG server starts: the legacy flag first, then the log set-up into its sub folder.
        /// </summary>
        [Fact]
        public void ServerLogGoesToADatedFileInItsFolderOfTheLegacyAppData()
        {
            // Must come before Configure, because the log folder is taken from the roaming path
            // only in legacy mode.
            PathConfiguration.UseLegacyAppDataFolder = true;
            // The quoted parts of the pattern are literal, so the file name is "tmg-", eight date
            // digits and ".xlog", which the regex below matches.
            LogConfiguration.Configure(Level.Info, "'tmg-'yyyyMMdd'.xlog'", "TmgServer");

            var logger = Logger<TmgServerLoggingTests>.Create();
            logger.Debug("hidden below the level");
            logger.Info("server started");
            // Shutting the repository down flushes and closes the file appenders, so the file can
            // be read now and deleted when the fixture is disposed.
            LogManager.ShutdownRepository(typeof(LogConfiguration).Assembly);

            var folder = Path.Combine(_appData.Root, "roaming", "Ralrarex", "Logs", "TmgServer");
            var file = Directory.GetFiles(folder).Single();
            Assert.Matches(@"tmg-\d{8}\.xlog$", file);
            var text = File.ReadAllText(file);
            Assert.Contains("server started", text);
            Assert.DoesNotContain("hidden below the level", text);
            Assert.Contains(typeof(TmgServerLoggingTests).FullName, text);
        }
    }
}

using System.IO;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Common.Logging
{
    /// <summary>
    /// Sets up log4net: one XML log file a day in the log folder, named by the date pattern.
    /// </summary>
    public static class LogConfiguration
    {
        private static Level _configuredLevel = Level.Info;

        /// <param name="level">The level logged unless debug logging is switched on.</param>
        /// <param name="datePattern">The file name as a date pattern, e.g. "'log-'yyyyMMdd'.xlog'".</param>
        /// <param name="subFolder">A folder below the log folder; empty for the log folder itself.</param>
        public static void Configure(Level level, string datePattern, string subFolder)
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository(typeof(LogConfiguration).Assembly);
            var layout = new XmlLayout();
            layout.ActivateOptions();

            var appender = new RollingFileAppender
            {
                File = Path.Combine(PathConfiguration.LogFolder, subFolder ?? string.Empty) + Path.DirectorySeparatorChar,
                AppendToFile = true,
                StaticLogFileName = false,
                RollingStyle = RollingFileAppender.RollingMode.Date,
                DatePattern = datePattern,
                Layout = layout,
                LockingModel = new FileAppender.MinimalLock()
            };
            appender.ActivateOptions();

            hierarchy.Root.RemoveAllAppenders();
            hierarchy.Root.AddAppender(appender);
            _configuredLevel = level;
            hierarchy.Root.Level = level;
            hierarchy.Configured = true;
        }

        /// <summary>
        /// Switches debug logging on, or back to the configured level.
        /// </summary>
        public static void SetDebugLogLevel(bool debug)
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository(typeof(LogConfiguration).Assembly);
            hierarchy.Root.Level = debug ? Level.Debug : _configuredLevel;
            hierarchy.RaiseConfigurationChanged(System.EventArgs.Empty);
        }
    }
}

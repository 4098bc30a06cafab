using System;
using System.IO;

namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// The folders the program reads from and writes to. Plugins and assets stand beside the
    /// program; data and logs go to the user's app-data folder, or to the legacy one where an older
    /// installation keeps them.
    /// </summary>
    public static class PathConfiguration
    {
        private const string ProductFolderName = "Ralrarex";

        /// <summary>
        /// True: data and logs stay in the roaming app-data folder that older versions used.
        /// </summary>
        public static bool UseLegacyAppDataFolder { get; set; }

        public static string AppDataFolder => Path.Combine(
            Environment.GetFolderPath(UseLegacyAppDataFolder
                ? Environment.SpecialFolder.ApplicationData
                : Environment.SpecialFolder.LocalApplicationData),
            ProductFolderName);

        public static string LogFolder => Path.Combine(AppDataFolder, "Logs");

        public static string PluginFolder => Path.Combine(AppContext.BaseDirectory, "Plugins");

        public static string AssetsFolder => Path.Combine(AppContext.BaseDirectory, "Assets");
    }
}

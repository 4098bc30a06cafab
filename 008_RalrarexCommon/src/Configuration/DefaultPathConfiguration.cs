/*
 * Hands the static PathConfiguration folders to services through IPathConfiguration; the temp and
 * user-data folders are a product folder below the system temp folder and the user's documents,
 * and DBC and SPN files sit in sub-folders of the assets folder.
 */
using System;
using System.IO;

namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// The folders of <see cref="PathConfiguration"/>, handed to services through
    /// <see cref="IPathConfiguration"/>.
    /// </summary>
    public class DefaultPathConfiguration : IPathConfiguration
    {
        private const string ProductFolderName = "Ralrarex";

        /// <summary>
        /// Read on each access, so it follows a later change of UseLegacyAppDataFolder.
        /// </summary>
        public string DataPath => PathConfiguration.AppDataFolder;

        public string LogPath => PathConfiguration.LogFolder;

        public string TempPath => Path.Combine(Path.GetTempPath(), ProductFolderName);

        public string UserDataPath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), ProductFolderName);

        public string AssetsPath => PathConfiguration.AssetsFolder;

        public string DbcPath => Path.Combine(PathConfiguration.AssetsFolder, "Dbc");

        public string SpnPath => Path.Combine(PathConfiguration.AssetsFolder, "Spn");
    }
}

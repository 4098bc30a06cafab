using System;
using System.IO;
using System.Reflection;

namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// Names a configuration file after its key alone ("{key}.json", or the type's name where no key
    /// is given), in the folder the type's static Location names below the base folder: the files a
    /// folder of shipped configurations (such as the default dashboards) holds.
    /// </summary>
    public class DirectoryConfigNamingConvention : IConfigNamingConvention
    {
        private const string Extension = ".json";

        public string GetConfigFileFullName(Type configType, DirectoryInfo configSystemBaseDirectory, string key)
        {
            var location = configType.GetProperty("Location", BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as string;
            var folder = string.IsNullOrEmpty(location)
                ? configSystemBaseDirectory.FullName
                : Path.GetFullPath(Path.Combine(configSystemBaseDirectory.FullName, location.Replace('\\', Path.DirectorySeparatorChar)));

            return Path.Combine(folder, (string.IsNullOrEmpty(key) ? configType.Name : key) + Extension);
        }

        public ConfigFileNameComponents ExtractFileNameComponents(string fileName)
        {
            return new ConfigFileNameComponents(null, Path.GetFileNameWithoutExtension(fileName));
        }
    }
}

using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// A configuration file is named "{type GUID}.json", or "{type GUID}_{key}.json" when stored
    /// under a key, in the folder the type's static Location names below the configuration root.
    /// </summary>
    public class ConfigNamingConvention : IConfigNamingConvention
    {
        private const string Extension = ".json";
        private const char KeySeparator = '_';

        public string GetConfigFileFullName(Type configType, DirectoryInfo configSystemBaseDirectory, string key)
        {
            var typeId = GetTypeId(configType);
            var location = configType.GetProperty("Location", BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as string;
            var folder = string.IsNullOrEmpty(location)
                ? configSystemBaseDirectory.FullName
                : Path.Combine(configSystemBaseDirectory.FullName, location.Replace('\\', Path.DirectorySeparatorChar));
            var fileName = string.IsNullOrEmpty(key) ? typeId : typeId + KeySeparator + key;

            return Path.Combine(folder, fileName + Extension);
        }

        public ConfigFileNameComponents ExtractFileNameComponents(string fileName)
        {
            var name = Path.GetFileNameWithoutExtension(fileName);
            var separator = name.IndexOf(KeySeparator);

            return separator < 0
                ? new ConfigFileNameComponents(name, null)
                : new ConfigFileNameComponents(name.Substring(0, separator), name.Substring(separator + 1));
        }

        /// <summary>
        /// The [Guid] of the configuration type; a type without one has none that stays the same, so
        /// it cannot be stored.
        /// </summary>
        public static string GetTypeId(Type configType)
        {
            var guid = configType.GetCustomAttribute<GuidAttribute>()
                ?? throw new InvalidOperationException($"The configuration type {configType.FullName} has no [Guid].");

            return guid.Value.ToUpperInvariant();
        }
    }
}

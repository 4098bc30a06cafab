// Stands in for the FeatureToggle package's SimpleFeatureToggle (not served by any registry here).
using System;
using System.Collections.Generic;
using System.IO;

namespace FeatureToggle
{
    /// <summary>
    /// A feature switch whose state is set by configuration under the key "FeatureToggle.{class name}":
    /// a line "key=true|false" in the file FeatureToggles.config beside the program. A toggle that is
    /// configured nowhere is an error, so a feature is never switched on or off by accident.
    /// </summary>
    public abstract class SimpleFeatureToggle : IFeatureToggle
    {
        public const string ConfigFileName = "FeatureToggles.config";

        public bool FeatureEnabled
        {
            get
            {
                var key = "FeatureToggle." + GetType().Name;
                ReadConfigFile().TryGetValue(key, out var value);

                if (value == null)
                {
                    throw new InvalidOperationException($"The feature toggle '{key}' is not configured.");
                }

                return bool.Parse(value.Trim());
            }
        }

        private static Dictionary<string, string> ReadConfigFile()
        {
            var values = new Dictionary<string, string>(StringComparer.Ordinal);
            var path = Path.Combine(AppContext.BaseDirectory, ConfigFileName);
            if (!File.Exists(path))
            {
                return values;
            }

            foreach (var line in File.ReadAllLines(path))
            {
                var separator = line.IndexOf('=');
                if (separator > 0 && !line.TrimStart().StartsWith("#"))
                {
                    values[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
                }
            }

            return values;
        }
    }
}

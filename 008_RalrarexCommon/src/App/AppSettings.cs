using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Ralrarex.Common.App
{
    /// <summary>
    /// The program's settings beside it: appSettings.json (values by name, nested ones by a path such
    /// as "Backend:DefaultUri") and, for feature toggles, the key "FeatureToggle.{name}" as the
    /// FeatureToggle library reads it (a line in FeatureToggles.config).
    /// A setting that is missing reads as null.
    /// </summary>
    public class AppSettings
    {
        public const string FileName = "appSettings.json";
        public const string FeatureToggleFileName = "FeatureToggles.config";

        private static readonly Lazy<AppSettings> LazyInstance = new Lazy<AppSettings>(() => new AppSettings(AppContext.BaseDirectory));

        private readonly string _folder;
        private readonly JObject _settings;

        public AppSettings(string folder)
        {
            _folder = folder;
            var file = Path.Combine(folder, FileName);
            _settings = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
        }

        public static AppSettings Instance => LazyInstance.Value;

        /// <summary>
        /// The value at the path, sections separated by ':'.
        /// </summary>
        public string Get(string path)
        {
            JToken token = _settings;
            foreach (var section in path.Split(':'))
            {
                token = (token as JObject)?[section];
            }

            return token?.Type == JTokenType.Null ? null : token?.ToString();
        }

        public string GetAppSetting(string name)
        {
            return Get(name);
        }

        public string GetFeatureToggle(string name)
        {
            var key = "FeatureToggle." + name;
            var file = Path.Combine(_folder, FeatureToggleFileName);
            if (!File.Exists(file))
            {
                return null;
            }

            var line = File.ReadAllLines(file).Select(l => l.Split('=', 2))
                .FirstOrDefault(parts => parts.Length == 2 && parts[0].Trim() == key);
            return string.IsNullOrWhiteSpace(line?[1]) ? null : line[1].Trim();
        }

        public bool DisableHardwareRendering()
        {
            return bool.TryParse(GetAppSetting(nameof(DisableHardwareRendering)), out var disable) && disable;
        }
    }
}

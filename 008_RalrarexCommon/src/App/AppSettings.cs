using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Ralrarex.Common.App
{
    /// <summary>
    /// The program's settings, read once from appSettings.json beside the program; a setting the
    /// file does not hold (or a missing file) reads as none.
    /// </summary>
    public class AppSettings
    {
        public const string FileName = "appSettings.json";

        private static readonly Lazy<AppSettings> LazyInstance =
            new(() => new AppSettings(Path.Combine(AppContext.BaseDirectory, FileName)));

        private readonly JObject _settings;

        private AppSettings(string filePath)
        {
            _settings = File.Exists(filePath) ? JObject.Parse(File.ReadAllText(filePath)) : new JObject();
        }

        public static AppSettings Instance => LazyInstance.Value;

        /// <summary>
        /// True when the setting "DisableHardwareRendering" is true: charts then render in software.
        /// </summary>
        public bool DisableHardwareRendering()
        {
            return bool.TryParse(_settings.SelectToken("DisableHardwareRendering")?.ToString(), out var disable) && disable;
        }
    }
}

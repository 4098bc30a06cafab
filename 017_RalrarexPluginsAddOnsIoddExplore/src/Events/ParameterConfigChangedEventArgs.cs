using Ralrarex.Common.SensorPlugin.PersistentStorage;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Events
{
    using EventArgs = System.EventArgs;

    /// <summary>
    /// Event data for a changed parameter configuration of a file, with options for whether the
    /// device is reloaded and whether a notification is shown.
    /// </summary>
    public class ParameterConfigChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both options default to true, so callers must opt out of reloading or of showing
        /// notifications.
        /// </summary>
        public ParameterConfigChangedEventArgs(string fileName, ParameterConfiguration newConfig, bool reload = true, bool showNotification = true)
        {
            FileName = fileName;
            NewConfig = newConfig;
            Reload = reload;
            ShowNotification = showNotification;
        }

        public string FileName { get; }

        public ParameterConfiguration NewConfig { get; }

        /// <summary>
        /// Gets a value indicating whether the device should be reloaded after persisting.
        /// </summary>
        public bool Reload { get; }

        /// <summary>
        /// Gets a value indicating whether the success/error message should be shown.
        /// </summary>
        public bool ShowNotification { get; }
    }
}

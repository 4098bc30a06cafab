namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Result of a firmware update check: whether a newer firmware is there, and its version.
    /// </summary>
    public class FirmwareUpdateInfo
    {
        public bool UpdateAvailable { get; set; }

        public string UpdateVersion { get; set; }

        public string CurrentVersion { get; set; }

        /// <summary>
        /// The firmware file of the update version.
        /// </summary>
        public string File { get; set; }
    }
}

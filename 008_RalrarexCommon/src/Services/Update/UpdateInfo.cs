namespace Ralrarex.Common.Services.Update
{
    /// <summary>
    /// The answer of an update check: whether a newer version exists, and which.
    /// </summary>
    public class UpdateInfo
    {
        public bool UpdateAvailable { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// Where the newer version's installer is.
        /// </summary>
        public string InstallerUri { get; set; }
    }
}

/*
 * Holds shared string constants: four header names for the app version, app variant, secret and
 * system id, and the content id of the help videos.
 */
namespace Ralrarex.Backend.Contracts
{
    public static class Constants
    {
        // ReSharper disable InconsistentNaming
        public static readonly string AppVersionHeader = "RalrarexAppVersion";
        public static readonly string AppVariantHeader = "RalrarexAppVariant";
        /// <summary>
        /// Only the header name lives here; the secret value itself is not part of this class.
        /// </summary>
        public static readonly string ApplicationSecretHeader = "RalrarexSecret";
        public static readonly string SystemIdHeader = "RalrarexSystemId";
        // RALRAREX video tutorials
        public static readonly string HelpVideoContentId = "4AB4FCF6-3382-4D16-BD2F-FD35CEA51238";
        // ReSharper restore InconsistentNaming
    }
}

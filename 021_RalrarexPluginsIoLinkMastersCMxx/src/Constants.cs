/*
 * Fixed identifiers: the vendor ID is checked during initialization, and the vendor and device IDs
 * together filter discovery.
 */
using Ralrarex.Common.IoLink.JsonIntegration;

namespace Ralrarex.Plugins.IoLinkMasters.CMxxx
{
    internal static class Constants
    {
        public const string MasterType = "IOLINKMASTERTYPE_CMxxx";

        // ReSharper disable once InconsistentNaming
        public const ushort VendorId = 350;
        public const ushort DeviceId = 768;
    }
}

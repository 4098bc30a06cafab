/*
 * Holds the master type string plus the vendor and device IDs that discovery and initialization
 * match against.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Belden
{
    internal static class Constants
    {
        public const string MasterType = "IOLINKMASTERTYPE_BELDEN_LIONX";
        public const ushort VendorId = 362; // Belden
        public const ushort DeviceId = 1024; // LionX
    }
}

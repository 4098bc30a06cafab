/*
 * Declares a numeric vendor identifier and a master type string as compile-time constants.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra
{
    internal static class Constants
    {
        public const int ZennetraVendorId = 0x0136;
        public const string MasterType = "IOLINKMASTERTYPE_ZENNETRA_ALXX";
    }
}

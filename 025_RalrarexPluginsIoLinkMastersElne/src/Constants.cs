/*
 * Holds the plugin's fixed vendor, device type and device names, and the master-type identifier
 * string.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Elnero;
    
internal static class Constants
{
    internal const string FactoryDeviceVendor = "Lorsavo";
    internal const string FactoryDeviceType = "IO-Link Master";
    internal const string FactoryDeviceName = "USB IO-Link Master";
    internal const string DefaultDeviceName = FactoryDeviceName;

    public const string MasterType = "IOLINKMASTERTYPE_LORSAVO_USB_ELNERO";

}

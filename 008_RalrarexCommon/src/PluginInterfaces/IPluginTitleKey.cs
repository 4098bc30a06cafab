/*
 * Keys a plugin title by device id and vendor id, with a display name.
 */
namespace Ralrarex.Common.PluginInterfaces
{
    public interface IPluginTitleKey
    {
        int DeviceId { get; }
        int VendorId { get; }
        string DisplayName { get; }
    }
}

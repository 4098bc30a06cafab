/*
 * Immutable value holding a vendor ID, device ID and display name, stored as given without checks.
 */
namespace Ralrarex.Common.PluginInterfaces.Texts;

public class PluginTitleKey : IPluginTitleKey
{
    public PluginTitleKey(int vendorId, int deviceId, string displayName)
    {
        VendorId = vendorId;
        DeviceId = deviceId;
        DisplayName = displayName;
    }

    public int DeviceId { get; }
    public int VendorId { get; }
    public string DisplayName { get; }
}

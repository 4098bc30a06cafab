/*
 * Device-management group for J1939 topology documents, sorted at position 10. RemoveDevice
 * disconnects the selected J1939 device through the device manager and does nothing when the
 * selection is not one.
 */
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939;

public class J1939DeviceManagementViewModel(IJ1939DeviceManager deviceManager) : DeviceManagementViewModel
{
    private readonly IJ1939DeviceManager _deviceManager = deviceManager;

    public override int SortingIndex => 10;

    public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item,
        Common.PluginInterfaces.IDocViewModel doc) => doc is Docs.J1939DeviceTopologyDocViewModel;

    /// <summary>
    /// Marked async but awaits nothing, so the disconnect runs synchronously and the returned task
    /// is already complete.
    /// </summary>
    public override async Task RemoveDevice()
    {
        var device = CurrentItem?.ItemModel as IJ1939Device;

        if (device != null)
        {
            _deviceManager.DisconnectDevice(device);
        }
    }
}

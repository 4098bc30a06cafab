/*
 * Builds the diagram node for a CAN channel. The node gets a callback that moves the item selector
 * to the entry whose model is this same channel. It also gets the CANopen and J1939 device
 * managers so it can watch for device changes on that channel.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Common.J1939.Device.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class CanChannelCreator : TopologyItemCreator<ICanChannel>
{
    private readonly ICanOpenDeviceManager _canOpenDeviceManager;
    private readonly IJ1939DeviceManager _j1939DeviceManager;
    private readonly IItemSelectorNavigator _navigator;
    private readonly IResourceManager _resourceManager;

    public CanChannelCreator(IResourceManager resourceManager, IItemSelectorNavigator navigator, ICanOpenDeviceManager canOpenDeviceManager, IJ1939DeviceManager j1939DeviceManager)
    {
        _resourceManager = resourceManager ?? throw new ArgumentNullException(nameof(resourceManager));
        _navigator = navigator;
        _canOpenDeviceManager = canOpenDeviceManager;
        _j1939DeviceManager = j1939DeviceManager;
    }

    public override TopologyItemViewModel Create(IDevice device)
    {
        // Any other device type is rejected with an ArgumentException that names the expected
        // type.
        if (device is not ICanChannel channel)
        {
            throw new ArgumentException($"Device must be of type {Type}", nameof(device));
        }

        // Both operands of the navigation predicate are typed as interfaces, so == compares
        // references. The selector entry must hold this exact channel object.
        return new CanChannelViewModel(_resourceManager, channel,
            () => _navigator.NavigateTo(selectorItemVm =>
                selectorItemVm.ItemModel is ICanChannel icc && channel == icc),
            _canOpenDeviceManager,
            _j1939DeviceManager);
    }
}

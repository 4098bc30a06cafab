/*
 * Builds the diagram node for a CANopen device. It supplies a callback that moves the item
 * selector to the entry holding this same device object.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class CanOpenDeviceCreator : TopologyItemCreator<ICanOpenDevice>
{
    private readonly ICoreServices _coreServices;
    private readonly IItemSelectorNavigator _navigator;

    public CanOpenDeviceCreator(ICoreServices coreServices, IItemSelectorNavigator navigator)
    {
        _coreServices = coreServices;
        _navigator = navigator;
    }

    public override TopologyItemViewModel Create(IDevice device)
    {
        // Other device types throw an ArgumentException. For a matching device, the navigation
        // predicate compares the two interface-typed values by reference.
        if (device is not ICanOpenDevice canOpenDevice)
        {
            throw new ArgumentException($"Device must be of type {Type}", nameof(device));
        }

        return new CanOpenDeviceViewModel(_coreServices, canOpenDevice,
            () => _navigator.NavigateTo(selectorItemVm =>
                selectorItemVm.ItemModel is ICanOpenDevice canOpenDeviceConfig &&
                canOpenDevice == canOpenDeviceConfig));
    }
}

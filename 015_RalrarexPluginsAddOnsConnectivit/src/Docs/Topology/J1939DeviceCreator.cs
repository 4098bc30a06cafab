/*
 * Creates the topology view model for SAE J1939 devices. It rejects any other device type up front
 * and supplies a callback that selects the same device in the item selector.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class J1939DeviceCreator : TopologyItemCreator<IJ1939Device>
{
    private readonly ICoreServices _coreServices;
    private readonly IItemSelectorNavigator _navigator;

    public J1939DeviceCreator(ICoreServices coreServices, IItemSelectorNavigator navigator)
    {
        _coreServices = coreServices;
        _navigator = navigator;
    }

    public override TopologyItemViewModel Create(IDevice device)
    {
        // The type check runs before the callback is defined, so the callback can capture the
        // typed device.
        if (device is not IJ1939Device j1939Device)
        {
            throw new ArgumentException("device", $"Device must be of type {Type}");
        }

        Task SelectItem()
        {
            // Only IJ1939Device entries are considered, matched by reference against the captured
            // device.
            return _navigator.NavigateTo(selectorItemVm => selectorItemVm.ItemModel is IJ1939Device canSensor && j1939Device == canSensor);
        }

        return new J1939DeviceViewModel(_coreServices, j1939Device, SelectItem);
    }
}

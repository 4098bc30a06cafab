/*
 * Builds the diagram node for a CAN interface. It hands the node a callback that moves the item
 * selector to the entry holding this same device.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class CanInterfaceCreator : TopologyItemCreator<ICanInterface>
{
    private readonly ICoreServices _coreServices;
    private readonly IItemSelectorNavigator _navigator;

    public CanInterfaceCreator(ICoreServices coreServices, IItemSelectorNavigator navigator)
    {
        _coreServices = coreServices;
        _navigator = navigator;
    }

    public override TopologyItemViewModel Create(IDevice device)
    {
        // The callback is built before the type check but used only when the check passes.
        // Comparing an ICanInterface with an IDevice via == compares references.
        System.Func<System.Threading.Tasks.Task> regionSelector =
            () => _navigator.NavigateTo(model =>
                model.ItemModel is ICanInterface canInterface && canInterface == device);

        if (device is ICanInterface iCanInterface)
        {
            return new CanInterfaceViewModel(_coreServices, iCanInterface, regionSelector);
        }

        throw new ArgumentException($"Device must be of type {Type}", nameof(device));
    }
}

/*
 * Builds the topology view model for a Flex sensor and gives it a callback that moves the item
 * selector to that same sensor.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class FlexDeviceCreator : TopologyItemCreator<IFlexSensor>
{
    private readonly ICoreServices _coreServices;
    private readonly IItemSelectorNavigator _navigator;

    public FlexDeviceCreator(ICoreServices coreServices, IItemSelectorNavigator navigator)
    {
        _coreServices = coreServices;
        _navigator = navigator;
    }

    public override TopologyItemViewModel Create(IDevice device)
    {
        // Any device that is not an IFlexSensor is rejected with an ArgumentException instead of
        // getting a fallback view model.
        if (device is not IFlexSensor sensor)
        {
            throw new ArgumentException("device", $"Device must be of type {Type}");
        }

        // Passed to the view model as its select callback, it navigates to the selector entry
        // whose item model is this exact sensor instance.
        Task SelectItem()
        {
            return _navigator.NavigateTo(selectorItemVm => selectorItemVm.ItemModel is IFlexSensor flexSensor && sensor == flexSensor);
        }

        return new FlexSensorViewModel(_coreServices, sensor, SelectItem);
    }
}

/*
 * Builds an IoLinkSensorViewModel for IIoLinkSensor devices and gives it a callback that selects
 * the matching entry in the item selector.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class IoLinkSensorCreator : TopologyItemCreator<IIoLinkSensor>
{
    private readonly ICoreServices _coreServices;
    private readonly IItemSelectorNavigator _navigator;

    public IoLinkSensorCreator(ICoreServices coreServices, IItemSelectorNavigator navigator)
    {
        _coreServices = coreServices;
        _navigator = navigator;
    }

    public override TopologyItemViewModel Create(IDevice device)
    {
        Task SelectItem()
        {
            // Invoked later by the view model, not during Create.
            return _navigator.NavigateTo(model => model.ItemModel is IoLinkSensor ioLinkSensor && ioLinkSensor == device);
        }

        if (device is IIoLinkSensor ioLinkSensor)
        {
            return new IoLinkSensorViewModel(_coreServices, ioLinkSensor, SelectItem);
        }

        // Any other device type is rejected.
        throw new ArgumentException("device", $"Device must be of type {Type}");
    }
}

/*
 * Turns a DCP PROFINET device into a DcpProfinetDeviceViewModel and hands it a callback that
 * navigates the item selector to the entry holding that exact device. Any other device type throws
 * ArgumentException.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Common.Devices.Profinet;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class ProfinetDeviceCreator : TopologyItemCreator<IDcpProfinetDevice>
{
    private readonly ICoreServices _coreServices;
    private readonly IItemSelectorNavigator _navigator;

    public ProfinetDeviceCreator(ICoreServices coreServices, IItemSelectorNavigator navigator)
    {
        _coreServices = coreServices;
        _navigator = navigator;
    }
    public override TopologyItemViewModel Create(IDevice device)
    {
        // The cast to object forces a reference comparison with the device argument. The callback
        // is built before the type check, so it is simply dropped when the method throws.
        Func<Task> selectItem = () => _navigator.NavigateTo(model =>
        {
            IDcpProfinetDevice? item = model.ItemModel as IDcpProfinetDevice;
            return item != null && (object)item == device;
        });
        if (device is IDcpProfinetDevice profinetDevice)
        {
            return new DcpProfinetDeviceViewModel(_coreServices,profinetDevice, selectItem);
        }
        throw new ArgumentException($"Device must be of type {Type}", nameof(device));
    }
}

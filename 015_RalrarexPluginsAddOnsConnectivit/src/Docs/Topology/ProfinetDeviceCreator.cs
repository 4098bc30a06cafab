using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

/// <summary>
/// Builds Profinet device items; selection matches by reference to the device passed in.
/// </summary>
public class ProfinetDeviceCreator : TopologyItemCreator<DcpProfinetDevice>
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
        Func<Task> selectItem = () => _navigator.NavigateTo(model =>
        {
            DcpProfinetDevice? item = model.ItemModel as DcpProfinetDevice;
            // The cast to object makes this a reference comparison, so an equal but different
            // instance does not match.
            return item != null && (object)item == device;
        });
        if (device is DcpProfinetDevice profinetDevice)
        {
            return new DcpProfinetDeviceViewModel(_coreServices,profinetDevice, selectItem);
        }
        throw new ArgumentException($"Device must be of type {Type}", nameof(device));
    }
}

/*
 * Turns an SDL sensor device into an SdlSensorViewModel and supplies a callback that navigates the
 * item selector to the entry holding that exact sensor. Any other device type throws
 * ArgumentException.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class SdlSensorCreator : TopologyItemCreator<ISdlSensor>
{
    private readonly ICoreServices _coreServices;
    private readonly IItemSelectorNavigator _navigator;

    public SdlSensorCreator(ICoreServices coreServices, IItemSelectorNavigator navigator)
    {
        _coreServices = coreServices;
        _navigator = navigator;
    }
    public override TopologyItemViewModel Create(IDevice device)
    {
        // The object cast makes the comparison reference-based, so only the entry wrapping this
        // instance matches. The lambda goes unused when the type check fails.
        Func<Task> selectItem = () => _navigator.NavigateTo(model =>
        {
            ISdlSensor? item = model.ItemModel as ISdlSensor;
            return item != null && (object)item == device;
        });
        if (device is ISdlSensor deviceSensor)
        {
            return new SdlSensorViewModel(_coreServices, deviceSensor, selectItem);
        }
        throw new ArgumentException($"Device must be of type {Type}", nameof(device));
    }
}

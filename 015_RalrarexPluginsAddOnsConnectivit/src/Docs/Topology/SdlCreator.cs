/*
 * Turns an SDL interface device into an SdlInterfaceViewModel and passes it a callback that
 * navigates the item selector to the entry holding that same instance. A device of any other type
 * throws ArgumentException.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class SdlCreator : TopologyItemCreator<ISdlInterface>
{
    private readonly ICoreServices _coreServices;
    private readonly IItemSelectorNavigator _navigator;

    public SdlCreator(ICoreServices coreServices, IItemSelectorNavigator navigator)
    {
        _coreServices = coreServices;
        _navigator = navigator;
    }
    public override TopologyItemViewModel Create(IDevice device)
    {
        // Matching is by reference through the object cast, so only the entry whose model is this
        // exact device qualifies. The lambda is discarded if the type check fails.
        Func<Task> selectItem = () => _navigator.NavigateTo(model =>
        {
            ISdlInterface? item = model.ItemModel as ISdlInterface;
            return item != null && (object)item == device;
        });
        if (device is ISdlInterface sdlInterface)
        {
            return new SdlInterfaceViewModel(_coreServices,sdlInterface, selectItem);
        }
        throw new ArgumentException($"Device must be of type {Type}", nameof(device));
    }
}

/*
 * Catch-all creator for any IDevice. It performs no type check and wraps the device in a
 * GenericDeviceViewModel together with a select callback.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class GenericTopologyItemCreator : TopologyItemCreator<IDevice>
{
    private readonly INameService _nameService;
    private readonly IItemSelectorNavigator _navigator;
    private readonly IResourceManager _resourceManager;

    public GenericTopologyItemCreator(IResourceManager resourceManager, INameService nameService,
        IItemSelectorNavigator navigator)
    {
        // A null resource manager is rejected at construction, before any view model can be built.
        _resourceManager = resourceManager ?? throw new NullReferenceException(nameof(resourceManager));
        _nameService = nameService;
        _navigator = navigator;
    }

    public override TopologyItemViewModel Create(IDevice device)
    {
        Task SelectItem()
        {
            // Selects the entry whose item model equals the device, with no type filter.
            return _navigator.NavigateTo(x => x.ItemModel == device);
        }

        return new GenericDeviceViewModel(_resourceManager, _nameService, device, SelectItem);
    }
}

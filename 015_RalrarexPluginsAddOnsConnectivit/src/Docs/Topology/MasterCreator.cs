/*
 * Creates the view model for IO-Link masters, handing MasterViewModel the core services, the typed
 * master and a callback that selects the same master in the item selector.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class MasterCreator : TopologyItemCreator<IIoLinkMaster>
{
    private readonly ICoreServices _coreServices;
    private readonly IItemSelectorNavigator _navigator;

    public MasterCreator(ICoreServices coreServices, IItemSelectorNavigator navigator)
    {
        _coreServices = coreServices;
        _navigator = navigator;
    }

    public override TopologyItemViewModel Create(IDevice device)
    {
        Task SelectItem()
        {
            // Runs only when the view model invokes it, and matches by reference to the captured
            // device.
            return _navigator.NavigateTo(model => model.ItemModel is IIoLinkMaster ioLinkMaster && ioLinkMaster == device);
        }

        if (device is IIoLinkMaster master)
        {
            return new MasterViewModel(_coreServices, master, SelectItem);
        }

        // Devices that are not IIoLinkMaster are rejected.
        throw new ArgumentException("device", $"Device must be of type {Type}");
    }
}

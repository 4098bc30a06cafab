/*
 * Turns an IFlexMaster device into a FlexMasterViewModel and wires in a callback that selects the
 * same master in the item selector.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class FlexMasterCreator : TopologyItemCreator<IFlexMaster>
{
    private readonly ICoreServices _coreServices;
    private readonly IItemSelectorNavigator _navigator;

    public FlexMasterCreator(ICoreServices coreServices, IItemSelectorNavigator navigator)
    {
        _coreServices = coreServices;
        _navigator = navigator;
    }

    public override TopologyItemViewModel Create(IDevice device)
    {
        // Defined before the type check but run only later, by the view model. It matches entries
        // by reference to the original device object.
        Task SelectItem()
        {
            return _navigator.NavigateTo(model => model.ItemModel is IFlexMaster flexMaster && flexMaster == device);
        }

        if (device is IFlexMaster flexMaster)
        {
            return new FlexMasterViewModel(_coreServices, flexMaster, SelectItem);
        }

        // Reached only when the device is not an IFlexMaster.
        throw new ArgumentException("device", $"Device must be of type {Type}");
    }
}

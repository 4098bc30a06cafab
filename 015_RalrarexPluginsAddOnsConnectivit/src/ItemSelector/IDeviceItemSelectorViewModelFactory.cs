/*
 * Creates an item-selector view model for a device, used when listing devices in the selector.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    public interface IDeviceItemSelectorViewModelFactory
    {
        IItemSelectorItemViewModel CreateViewModel(IDevice device);
    }
}

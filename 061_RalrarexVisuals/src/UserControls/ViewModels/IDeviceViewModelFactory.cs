/*
 * CanCreateFor answers whether CreateViewModel applies to a device; CreateViewModel returns an
 * item selector view model.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface IDeviceViewModelFactory
    {
        bool CanCreateFor(IDevice device);

        IItemSelectorItemViewModel CreateViewModel(IDevice device);
    }
}

/*
 * Chooses a tree view model for a device by asking the injected per-device factories in sequence
 * order, falling back to an unknown-device view model when none accepts it. ConnectedDevicesItem
 * calls it once for each created device.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.IoLink;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices;
using Ralrarex.Visuals.UserControls.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    public class DeviceItemSelectorViewModelFactory : IDeviceItemSelectorViewModelFactory
    {
        private readonly IEnumerable<IDeviceViewModelFactory> _deviceViewModelFactories;

        public DeviceItemSelectorViewModelFactory(IEnumerable<IDeviceViewModelFactory> deviceViewModelFactories)
        {
            _deviceViewModelFactories = deviceViewModelFactories;
        }

        public IItemSelectorItemViewModel CreateViewModel(IDevice device)
        {
            // The first factory whose CanCreateFor returns true wins, so when several accept the
            // same device, the order of the injected sequence decides; the sequence is enumerated
            // again on each call.
            var viewModelFactory = _deviceViewModelFactories.FirstOrDefault(f => f.CanCreateFor(device));
            if (viewModelFactory != null)
            {
                return viewModelFactory.CreateViewModel(device);
            }
            // The fallback means this method itself returns null only if the chosen factory does.
            return new UnknownDeviceViewModel(device);
        }
    }    
}

using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Profinet;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices
{
    /// <summary>
    /// Makes the item selector's entries of the connected devices the add-on knows: IO-Link masters
    /// (with their ports), CAN interfaces (with their channels and the devices on them), PROFINET
    /// devices and SDL interfaces (with their sensors).
    /// </summary>
    public class DeviceViewModelFactory : IDeviceViewModelFactory
    {
        private readonly IEnumerable<ICanDeviceManager> _canDeviceManagers;
        private readonly ICoreServices _coreServices;

        public DeviceViewModelFactory(ICoreServices coreServices, IEnumerable<ICanDeviceManager> canDeviceManagers)
        {
            _coreServices = coreServices;
            _canDeviceManagers = canDeviceManagers;
        }

        public bool CanCreateFor(IDevice device)
        {
            return device is IIoLinkMaster || device is ICanInterface || device is IDcpProfinetDevice || device is ISdlInterface;
        }

        public IItemSelectorItemViewModel CreateViewModel(IDevice device)
        {
            return device switch
            {
                IIoLinkMaster master => new IoLinkMasterViewModel(master, _coreServices),
                ICanInterface canInterface => new CanDeviceViewModel(canInterface, _canDeviceManagers, _coreServices),
                IDcpProfinetDevice profinetDevice => new ProfinetDeviceViewModel(profinetDevice, _coreServices),
                ISdlInterface sdlInterface => new SdlInterfaceViewModel(sdlInterface, _coreServices),
                _ => null
            };
        }
    }
}

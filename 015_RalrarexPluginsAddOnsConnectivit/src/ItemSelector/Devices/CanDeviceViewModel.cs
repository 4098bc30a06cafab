/*
 * Builds the item-selector entry of a CAN interface, named through the name service. The
 * constructor creates one child entry per channel and gives each the same set of CAN device
 * managers. The entry starts expanded so its channels are visible.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices
{
    /// <summary>
    /// The entry of a CAN interface, with an entry per channel.
    /// </summary>
    public class CanDeviceViewModel : DeviceItemViewModel
    {
        public CanDeviceViewModel(ICanInterface canInterface, IEnumerable<ICanDeviceManager> canDeviceManagers, ICoreServices coreServices)
            : base(coreServices, canInterface, coreServices.NameService.GetName(canInterface), "Icon_CanInterface")
        {
            foreach (var channel in canInterface.Channels)
            {
                Children.Add(new CanChannelViewModel(channel, canDeviceManagers, coreServices));
            }

            IsExpanded = true;
        }
    }
}

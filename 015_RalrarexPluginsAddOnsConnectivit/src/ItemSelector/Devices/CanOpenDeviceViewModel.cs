using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices
{
    /// <summary>
    /// The entry of a CANopen device on a channel.
    /// </summary>
    public class CanOpenDeviceViewModel : DeviceItemViewModel
    {
        public CanOpenDeviceViewModel(ICoreServices coreServices, ICanOpenDevice device, string text)
            : base(coreServices, device, text, "Icon_Sensor")
        {
        }
    }
}

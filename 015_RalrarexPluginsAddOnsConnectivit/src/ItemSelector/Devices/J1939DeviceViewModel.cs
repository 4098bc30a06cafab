using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices
{
    /// <summary>
    /// The entry of a J1939 device on a channel.
    /// </summary>
    public class J1939DeviceViewModel : DeviceItemViewModel
    {
        public J1939DeviceViewModel(ICoreServices coreServices, IJ1939Device device, string text)
            : base(coreServices, device, text, "Icon_Sensor")
        {
        }
    }
}

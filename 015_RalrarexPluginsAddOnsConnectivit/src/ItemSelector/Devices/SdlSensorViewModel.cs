using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Sdl.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices
{
    /// <summary>
    /// The entry of a sensor connected through an SDL interface.
    /// </summary>
    public class SdlSensorViewModel : DeviceItemViewModel
    {
        public SdlSensorViewModel(ISdlSensor sensor, ICoreServices coreServices)
            : base(coreServices, sensor, coreServices.NameService.GetName(sensor), "Icon_Sensor")
        {
        }
    }
}

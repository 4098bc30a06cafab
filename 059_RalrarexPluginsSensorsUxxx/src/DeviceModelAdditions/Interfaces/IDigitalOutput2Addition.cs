using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces
{
    /// <summary>
    /// The second digital output of a Uxxx model, which decides whether the input/output documents show it.
    /// </summary>
    public interface IDigitalOutput2Addition : IDeviceModelAddition
    {
    }
}

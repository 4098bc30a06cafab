using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces
{
    /// <summary>
    /// The distance measurement of a Uxxx model, which decides the switching channels' and condition monitoring documents' content.
    /// </summary>
    public interface IDistanceAddition : IDeviceModelAddition
    {
    }
}

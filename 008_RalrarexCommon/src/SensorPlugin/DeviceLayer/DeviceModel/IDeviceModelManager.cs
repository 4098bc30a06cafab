using Ralrarex.Common.Devices;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Offers access to the device model instances for the different sensors. Manages creation of missing instances.
/// E.g. uses a dictionary with the sensor and the keys and create a new device model if it does not exists.
/// </summary>
public interface IDeviceModelManager
{
    /// <summary>
    /// True when the sensor has, or gets on GetDeviceModelFor, a model of the given type.
    /// </summary>
    bool ExistsDeviceModelFor<TDeviceModel>(ISensor sensor)
        where TDeviceModel : IDeviceModel;

    /// <summary>
    /// Returns the model for the sensor, creating it when missing.
    /// </summary>
    IDeviceModel GetDeviceModelFor(ISensor sensor);
}

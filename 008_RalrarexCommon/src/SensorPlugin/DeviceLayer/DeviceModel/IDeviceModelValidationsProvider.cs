using System.Collections.Generic;
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Provides an interface for specific validation assignment depending on a sensor and VendorId/DeviceId.
/// </summary>
public interface IDeviceModelValidationsProvider
{
    /// <summary>
    /// Returns the validations to run for the sensor.
    /// </summary>
    IEnumerable<ISensorValidation> GetSensorValidations(ISensor sensor);
}

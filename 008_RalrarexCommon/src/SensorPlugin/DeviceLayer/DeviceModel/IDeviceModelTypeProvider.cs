using System;
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Provides an interface for specific device model assignment depending on a sensor and VendorId/DeviceId.
/// The provider can select a model type for a specific device id (and maybe vendor id) of the provided sensor.
/// </summary>
public interface IDeviceModelTypeProvider
{
    /// <summary>
    /// Returns the device model type for the sensor.
    /// </summary>
    Type GetDeviceModelType(ISensor sensor);
}

using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;

/// <summary>
/// A device-bound helper of a device model (routines, measurements, FFT): assigned to the sensor
/// like parameters and commands, and disposed with the model.
/// </summary>
public interface IDeviceService : IDeviceAssignable, IHaveTitle, IDisposable
{
}

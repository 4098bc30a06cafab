using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters;

/// <summary>
/// The device's firmware version.
/// </summary>
public interface IDeviceFirmwareVersionParameter : ILongParameter
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters;

/// <summary>
/// The device temperature now.
/// </summary>
public interface IDeviceTemperatureCurrentParameter : ILongParameter
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters;

/// <summary>
/// The highest device temperature recorded.
/// </summary>
public interface IDeviceTemperatureMaxParameter : ILongParameter
{
}

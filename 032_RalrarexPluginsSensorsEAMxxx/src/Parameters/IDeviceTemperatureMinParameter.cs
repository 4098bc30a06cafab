using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters;

/// <summary>
/// The lowest device temperature recorded.
/// </summary>
public interface IDeviceTemperatureMinParameter : ILongParameter
{
}

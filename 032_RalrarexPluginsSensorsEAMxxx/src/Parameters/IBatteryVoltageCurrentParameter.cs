using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters;

/// <summary>
/// The battery voltage now.
/// </summary>
public interface IBatteryVoltageCurrentParameter : ILongParameter
{
}

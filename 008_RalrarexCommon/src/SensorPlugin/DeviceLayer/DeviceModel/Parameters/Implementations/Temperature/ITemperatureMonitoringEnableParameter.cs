using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

/// <summary>
/// Device model key and typed access for <see cref="TemperatureMonitoringEnableParameter"/>.
/// </summary>
public interface ITemperatureMonitoringEnableParameter : ILongParameter
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of the period time of the PWM output.
/// </summary>
public interface IPeriodTimeParameter : ILongParameter
{
}

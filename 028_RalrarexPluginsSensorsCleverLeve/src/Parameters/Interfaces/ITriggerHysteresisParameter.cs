using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of the trigger hysteresis.
/// </summary>
public interface ITriggerHysteresisParameter : ILongParameter
{
}

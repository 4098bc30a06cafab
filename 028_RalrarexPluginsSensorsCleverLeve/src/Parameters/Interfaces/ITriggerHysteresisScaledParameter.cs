using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of the trigger hysteresis, scaled.
/// </summary>
public interface ITriggerHysteresisScaledParameter : IFloatParameter
{
}

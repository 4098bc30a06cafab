using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of the hysteresis of the measuring range, scaled.
/// </summary>
public interface IRangeHysteresisScaledParameter : IFloatParameter
{
}

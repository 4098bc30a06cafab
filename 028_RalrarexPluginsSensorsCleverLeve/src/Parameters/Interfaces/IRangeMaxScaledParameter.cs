using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of the upper end of the measuring range, scaled.
/// </summary>
public interface IRangeMaxScaledParameter : IFloatParameter
{
}

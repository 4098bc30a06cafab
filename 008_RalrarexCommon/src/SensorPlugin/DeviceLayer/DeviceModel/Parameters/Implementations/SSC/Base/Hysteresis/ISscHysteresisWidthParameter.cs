using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;

/// <summary>
/// Hysteresis width of a switching signal channel, as an integer or a float value.
/// </summary>
public interface ISscHysteresisWidthParameter : INumericParameter
{
}

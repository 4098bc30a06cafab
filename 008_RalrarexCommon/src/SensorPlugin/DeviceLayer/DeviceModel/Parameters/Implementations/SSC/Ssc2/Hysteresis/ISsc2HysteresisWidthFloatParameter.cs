using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;

/// <summary>
/// Hysteresis width of switching signal channel 2 as a float value.
/// </summary>
public interface ISsc2HysteresisWidthFloatParameter : IFloatParameter, ISscHysteresisWidthParameter
{
}

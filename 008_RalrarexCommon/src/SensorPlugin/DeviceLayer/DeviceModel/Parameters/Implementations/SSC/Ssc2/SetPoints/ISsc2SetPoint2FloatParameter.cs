using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;

/// <summary>
/// Set point 2 of switching signal channel 2 as a float value.
/// </summary>
public interface ISsc2SetPoint2FloatParameter : IFloatParameter, ISscSetPointParameter
{
}

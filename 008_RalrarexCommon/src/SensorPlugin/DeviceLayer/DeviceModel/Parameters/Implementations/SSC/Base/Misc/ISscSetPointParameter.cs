using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

/// <summary>
/// Set point of a switching signal channel.
/// </summary>
public interface ISscSetPointParameter : INumericParameter
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

/// <summary>
/// Set point of a switching signal channel.
/// </summary>
public interface ISscSetPointParameter : ILongParameter
{
}

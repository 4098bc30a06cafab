using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ResponseDelay;

/// <summary>
/// Response delay of a switching signal channel.
/// </summary>
public interface ISscResponseDelayParameter : ILongParameter
{
}

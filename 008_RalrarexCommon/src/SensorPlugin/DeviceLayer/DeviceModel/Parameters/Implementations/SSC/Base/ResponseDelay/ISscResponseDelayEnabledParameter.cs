using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ResponseDelay;

/// <summary>
/// Whether the response delay of a switching signal channel is on.
/// </summary>
public interface ISscResponseDelayEnabledParameter : ILongParameter
{
}

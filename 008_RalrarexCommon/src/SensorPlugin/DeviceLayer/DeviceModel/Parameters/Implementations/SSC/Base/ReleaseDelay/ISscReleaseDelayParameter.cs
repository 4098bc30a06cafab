using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ReleaseDelay;

/// <summary>
/// Release delay of a switching signal channel.
/// </summary>
public interface ISscReleaseDelayParameter : ILongParameter
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ReleaseDelay;

/// <summary>
/// Whether the release delay of a switching signal channel is on.
/// </summary>
public interface ISscReleaseDelayEnabledParameter : ILongParameter
{
}

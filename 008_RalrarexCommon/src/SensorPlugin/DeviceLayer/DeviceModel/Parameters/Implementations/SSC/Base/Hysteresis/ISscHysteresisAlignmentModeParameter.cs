using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;

/// <summary>
/// Alignment of the hysteresis of a switching signal channel.
/// </summary>
public interface ISscHysteresisAlignmentModeParameter : ILongParameter
{
}

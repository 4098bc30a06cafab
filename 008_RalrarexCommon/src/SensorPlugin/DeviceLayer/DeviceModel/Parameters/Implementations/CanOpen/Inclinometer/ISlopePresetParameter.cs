using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// A slope preset of either axis and width, as the slope groups show it.
/// </summary>
public interface ISlopePresetParameter : ILongParameter
{
}

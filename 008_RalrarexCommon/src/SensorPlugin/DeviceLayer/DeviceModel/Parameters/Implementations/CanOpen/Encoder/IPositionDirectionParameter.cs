using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The counting direction of an encoder with the resolution it counts in, as the position
/// settings group offers it.
/// </summary>
public interface IPositionDirectionParameter : ILongParameter
{
}

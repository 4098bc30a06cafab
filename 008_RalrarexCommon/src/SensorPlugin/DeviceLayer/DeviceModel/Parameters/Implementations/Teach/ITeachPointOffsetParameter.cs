using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Offset the device adds to a taught point before it takes it as the switch point.
/// </summary>
public interface ITeachPointOffsetParameter : ILongParameter
{
}

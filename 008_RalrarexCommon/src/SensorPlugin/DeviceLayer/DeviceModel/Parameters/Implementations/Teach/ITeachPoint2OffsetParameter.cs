using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Device model key and typed access for <see cref="TeachPoint2OffsetParameter"/>.
/// </summary>
public interface ITeachPoint2OffsetParameter : ILongParameter
{
}

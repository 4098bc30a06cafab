using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Device model key and typed access for <see cref="QTeachEnabledParameter"/>.
/// </summary>
public interface IQTeachEnabledParameter : ILongParameter
{
}

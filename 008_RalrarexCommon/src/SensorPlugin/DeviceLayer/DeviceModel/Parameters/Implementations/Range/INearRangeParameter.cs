using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;

/// <summary>
/// Device model key and typed access for <see cref="NearRangeParameter"/>.
/// </summary>
public interface INearRangeParameter : IFloatParameter
{
}

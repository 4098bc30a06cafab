using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ExposureReserve;

/// <summary>
/// Device model key and typed access for <see cref="QualityLevelParameter"/>.
/// </summary>
public interface IQualityLevelParameter : IStateParameter
{
}

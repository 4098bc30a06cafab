using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

/// <summary>
/// Device model key and typed access for <see cref="SensorContaminationParameter"/>.
/// </summary>
public interface ISensorContaminationParameter : ILongParameter
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;

/// <summary>
/// Device model key and typed access for <see cref="ProcessValueFilterModeParameter"/>.
/// </summary>
public interface IProcessValueFilterModeParameter : ILongParameter
{
}

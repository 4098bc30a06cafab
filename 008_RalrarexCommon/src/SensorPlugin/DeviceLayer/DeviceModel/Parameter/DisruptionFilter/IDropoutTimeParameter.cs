using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.DisruptionFilter;

/// <summary>
/// Device model key and typed access for <see cref="DropoutTimeParameter"/>.
/// </summary>
public interface IDropoutTimeParameter : ILongParameter
{
}

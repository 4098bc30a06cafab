using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;

/// <summary>
/// Device model key and typed access for <see cref="MdcMinRangeParameter"/>.
/// </summary>
public interface IMdcMinRangeParameter : ILongParameter
{
}

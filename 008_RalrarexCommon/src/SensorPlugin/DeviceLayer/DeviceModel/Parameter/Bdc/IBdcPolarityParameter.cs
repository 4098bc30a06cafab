using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;

/// <summary>
/// Device model key and typed access for <see cref="BdcPolarityParameter"/>.
/// </summary>
public interface IBdcPolarityParameter : ILongParameter
{
}

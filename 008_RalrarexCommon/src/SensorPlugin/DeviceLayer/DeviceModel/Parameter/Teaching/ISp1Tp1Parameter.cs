using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Teaching;

/// <summary>
/// Device model key and typed access for <see cref="Sp1Tp1Parameter"/>.
/// </summary>
public interface ISp1Tp1Parameter : ILongParameter
{
}

using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;

/// <summary>
/// Device model key and typed access for <see cref="Bdc1SetPoint2Parameter"/>.
/// </summary>
public interface IBdc1SetPoint2Parameter : ILongParameter
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc1;

/// <summary>
/// Device model key and typed access for <see cref="Ssc1HysteresisWidthFloatParameter"/>.
/// </summary>
public interface ISsc1HysteresisWidthFloatParameter : IFloatParameter
{
}

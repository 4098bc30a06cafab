using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints.Ssc1;

/// <summary>
/// Device model key and typed access for <see cref="Ssc1SetPoint2FloatParameter"/>.
/// </summary>
public interface ISsc1SetPoint2FloatParameter : IFloatParameter
{
}

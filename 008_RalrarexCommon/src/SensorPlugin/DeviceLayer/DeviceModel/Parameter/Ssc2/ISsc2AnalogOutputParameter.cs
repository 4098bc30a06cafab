using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc2;

/// <summary>
/// Device model key and typed access for <see cref="Ssc2AnalogOutputParameter"/>.
/// </summary>
public interface ISsc2AnalogOutputParameter : IFloatParameter
{
}

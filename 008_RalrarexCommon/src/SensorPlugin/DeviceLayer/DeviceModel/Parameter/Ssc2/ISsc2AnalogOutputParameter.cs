using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;

/// <summary>
/// Device model key and typed access for <see cref="Ssc2AnalogOutputParameter"/>.
/// </summary>
public interface ISsc2AnalogOutputParameter : IFloatParameter
{
}

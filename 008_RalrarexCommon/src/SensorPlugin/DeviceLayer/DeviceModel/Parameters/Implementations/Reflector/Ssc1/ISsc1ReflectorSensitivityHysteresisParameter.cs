using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector.Ssc1;

/// <summary>
/// Device model key and typed access for <see cref="Ssc1ReflectorSensitivityHysteresisParameter"/>.
/// </summary>
public interface ISsc1ReflectorSensitivityHysteresisParameter : IReflectorSensitivityHysteresisParameter
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

/// <summary>
/// Device model key and typed access for <see cref="TemperatureOperationTimeMaxParameter"/>.
/// </summary>
public interface ITemperatureOperationTimeMaxParameter : IFloatParameter
{
}

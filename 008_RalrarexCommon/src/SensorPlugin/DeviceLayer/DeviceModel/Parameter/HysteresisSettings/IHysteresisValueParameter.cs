using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.HysteresisSettings;

/// <summary>
/// Device model key and typed access for <see cref="HysteresisValueParameter"/>.
/// </summary>
public interface IHysteresisValueParameter : IFloatParameter
{
}

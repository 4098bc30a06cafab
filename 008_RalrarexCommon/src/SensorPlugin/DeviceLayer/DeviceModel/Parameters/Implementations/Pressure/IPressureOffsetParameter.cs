using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;

/// <summary>
/// Device model key and typed access for <see cref="PressureOffsetParameter"/>.
/// </summary>
public interface IPressureOffsetParameter : ILongParameter
{
}

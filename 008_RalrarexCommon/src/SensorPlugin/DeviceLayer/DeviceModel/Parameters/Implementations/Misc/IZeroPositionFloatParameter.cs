using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

/// <summary>
/// Device model key and typed access for <see cref="ZeroPositionFloatParameter"/>.
/// </summary>
public interface IZeroPositionFloatParameter : IFloatParameter
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The measuring units per revolution of a rotary encoder, as the active units per revolution take it.
/// </summary>
public interface IMeasuringUnitsPerRevolutionParameter : ILongParameter
{
}

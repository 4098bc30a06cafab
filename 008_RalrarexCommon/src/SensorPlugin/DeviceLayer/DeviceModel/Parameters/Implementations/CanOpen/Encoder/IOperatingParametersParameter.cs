using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.BitField;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The operating parameters of an encoder, as the active units per revolution take them.
/// </summary>
public interface IOperatingParametersParameter : IBitFieldParameter
{
}

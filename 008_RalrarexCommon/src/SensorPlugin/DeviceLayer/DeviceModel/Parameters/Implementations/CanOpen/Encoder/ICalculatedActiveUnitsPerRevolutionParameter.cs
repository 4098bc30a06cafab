using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The units per revolution an encoder's position counts in now.
/// </summary>
public interface ICalculatedActiveUnitsPerRevolutionParameter : ILongParameter
{
}

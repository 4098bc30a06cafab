namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The units per revolution an encoder with an electronic gear counts in now.
/// </summary>
public interface ICalculatedActiveUnitsPerRevolutionWithElectronicGearParameter : ICalculatedActiveUnitsPerRevolutionParameter
{
}

namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// A sensor variable holding a 32-bit float, whatever the description it was built from.
/// </summary>
public interface IFloatSensorVariable : ISensorVariable<float?>
{
}

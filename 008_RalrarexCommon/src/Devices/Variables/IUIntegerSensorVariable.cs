namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// A sensor variable holding an unsigned integer, whatever the description it was built from.
/// </summary>
public interface IUIntegerSensorVariable : ISensorVariable<ulong?>
{
}

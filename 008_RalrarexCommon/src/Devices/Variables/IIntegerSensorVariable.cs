namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// A sensor variable holding a signed integer, whatever the description it was built from.
/// </summary>
public interface IIntegerSensorVariable : ISensorVariable<long?>
{
}

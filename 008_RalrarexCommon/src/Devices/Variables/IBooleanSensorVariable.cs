namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// A sensor variable holding a boolean, whatever the description it was built from.
/// </summary>
public interface IBooleanSensorVariable : ISensorVariable<bool?>
{
}

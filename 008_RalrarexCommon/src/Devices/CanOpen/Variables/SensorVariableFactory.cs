namespace Ralrarex.Common.Devices.CanOpen.Variables;

/// <summary>
/// Creates the variables of a CANopen device; an ISpecificVariableConstructor is handed it. No
/// caller reads members of it yet.
/// </summary>
public class SensorVariableFactory
{
}

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

/// <summary>
/// The values of a state signal that is false (0) or true (1), as the state indicators list them.
/// </summary>
public enum FalseTrueSignalValue
{
    False = 0,
    True = 1
}

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

/// <summary>
/// The values of a state signal that is off (0) or on (1), as the state indicators list them.
/// </summary>
public enum OffOnSignalValue
{
    Off = 0,
    On = 1
}

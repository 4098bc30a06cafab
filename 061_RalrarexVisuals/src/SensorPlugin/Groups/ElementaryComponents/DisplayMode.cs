namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <summary>
/// Chooses whether a component shows device states or value items, the device's code of the
/// value, or the state with its code.
/// </summary>
public enum DisplayMode {
    DeviceStates,
    ValueItems,
    CodeOnly,
    ValueAndCode,
}

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <summary>
/// Chooses whether a component shows device states or value items.
/// </summary>
public enum DisplayMode {
    DeviceStates,
    ValueItems,
}

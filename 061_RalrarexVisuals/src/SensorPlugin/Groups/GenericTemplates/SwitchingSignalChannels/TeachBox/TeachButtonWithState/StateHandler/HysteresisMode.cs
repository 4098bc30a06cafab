/*
 * Which signal edges hysteresis applies to: rising, falling or both.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler;

public enum HysteresisMode {
    OnRisingEdge,
    OnFallingEdge,
    OnBothEdges
}

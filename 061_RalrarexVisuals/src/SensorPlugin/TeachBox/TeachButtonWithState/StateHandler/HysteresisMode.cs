/*
 * Which signal edges a hysteresis applies to: rising, falling or both.
 */
namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState.StateHandler
{
    public enum HysteresisMode
    {
        OnRisingEdge,
        OnFallingEdge,
        OnBothEdges
    }
}

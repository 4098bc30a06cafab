/*
 * Event data carrying a visibility condition's new result, fixed at construction.
 */
namespace Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

public class VisibilityChangedEventArgs
{
    public VisibilityChangedEventArgs(bool visibilityState)
    {
        VisibilityState = visibilityState;
    }

    public bool VisibilityState { get; }
}

/*
 * Carries the fulfilled state that StateVisibilityCondition passes with its VisibilityChanged
 * event.
 */
namespace Ralrarex.Visuals.SensorPlugin
{
    public class VisibilityChangedEventArgs
    {
        public VisibilityChangedEventArgs(bool visibilityState)
        {
            VisibilityState = visibilityState;
        }

        public bool VisibilityState { get; }
    }
}

/*
 * Holds an orientation that callers change through SetOrientation. OrientationChanged is raised
 * only when the stored value actually changes, and the orientation starts as Unknown unless
 * another value is passed in.
 */
using System;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Orientation
{
    /// <summary>
    /// A mutable orientation implemenation.
    /// Provides methods to mutate the current orientation.
    /// </summary>
    public class AdjustableOrientationSettings : IAdjustableOrientationSettings
    {
        public AdjustableOrientationSettings(Orientation initialOrientation = Plugins.Sensors.GIMxxx.Orientation.Orientation.Unknown)
        {
            Orientation = initialOrientation;
        }

        public event EventHandler OrientationChanged;

        public Orientation Orientation { get; private set; }
        public void SetOrientation(Orientation orientation)
        {
            // Assigning the current value is a no-op, so listeners are never notified without a
            // real change.
            if (orientation == Orientation)
            {
                return;
            }

            Orientation = orientation;
            OrientationChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Nothing is released, and OrientationChanged subscribers are not cleared.
        /// </summary>
        public void Dispose() { }
    }
}

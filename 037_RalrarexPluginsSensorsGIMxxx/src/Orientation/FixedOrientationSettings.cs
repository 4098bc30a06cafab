/*
 * Reports one orientation fixed at construction. OrientationChanged is declared but never raised,
 * and Dispose does nothing.
 */
using System;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Orientation
{
    /// <summary>
    /// An immutable orientation implementation.
    /// </summary>
    public class FixedOrientationSettings : IOrientationSettings
    {
        public FixedOrientationSettings(Orientation orientation)
        {
            Orientation = orientation;
        }

        public event EventHandler OrientationChanged;

        public Orientation Orientation { get; }

        public void Dispose() { }
    }
}

/*
 * Event data for a change of measuring range, holding its lower and upper bound, set once and
 * read-only.
 */
using System;

namespace Ralrarex.Plugins.Sensors.SELTETOR;

public class EvaluableMeasuringRangeChangedEventArgs : EventArgs
{
    public EvaluableMeasuringRangeChangedEventArgs(double minRange, double maxRange)
    {
        MinRange = minRange;
        MaxRange = maxRange;
    }

    public double MinRange { get; }

    public double MaxRange { get; }
}

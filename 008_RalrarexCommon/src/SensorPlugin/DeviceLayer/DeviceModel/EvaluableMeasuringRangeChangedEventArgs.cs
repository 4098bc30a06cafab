/*
 * Event data carrying the new lower and upper limits of a measuring range, fixed at construction.
 */
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel
{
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
}

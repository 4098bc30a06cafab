/*
 * Event payload carrying the numeric limiter that changed; the limiter is fixed at construction
 * and exposed read-only.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events
{
    public class LimiterChangedEventArgs : EventArgs
    {
        public LimiterChangedEventArgs(INumericLimiter limiter)
        {
            Limiter = limiter;
        }

        public INumericLimiter Limiter { get; }
    }
}

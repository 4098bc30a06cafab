/*
 * Event data carrying a single double factor, which is fixed in the constructor and exposed
 * read-only.
 */
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events
{
    public class FactorChangedEventArgs : EventArgs
    {
        public FactorChangedEventArgs(double factor)
        {
            Factor = factor;
        }

        public double Factor { get; }
    }
}

/*
 * Event payload carrying the new offset as a double, fixed at construction.
 */
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class OffsetChangedEventArgs : EventArgs
    {
        public OffsetChangedEventArgs(double offset)
        {
            Offset = offset;
        }

        public double Offset { get; }
    }
}

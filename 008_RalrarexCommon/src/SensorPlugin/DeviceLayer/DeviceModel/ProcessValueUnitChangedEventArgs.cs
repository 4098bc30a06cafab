/*
 * Event data carrying the unit a process value changed to, fixed at construction.
 */
using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel
{
    public class ProcessValueUnitChangedEventArgs : EventArgs
    {
        public ProcessValueUnitChangedEventArgs(Unit unit)
        {
            Unit = unit;
        }

        public Unit Unit { get; }
    }
}

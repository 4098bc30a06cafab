/*
 * Event data carrying one Unit value, set by the constructor and read-only afterwards.
 */
using Ralrarex.Common.Utils;
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class UnitChangedEventArgs : EventArgs
    {
        public UnitChangedEventArgs(Unit unit)
        {
            Unit = unit;
        }

        public Unit Unit { get; }
    }
}

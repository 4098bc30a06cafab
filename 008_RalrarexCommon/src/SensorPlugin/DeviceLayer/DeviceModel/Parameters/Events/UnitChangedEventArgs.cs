/*
 * Event data carrying the new unit to unit-change handlers. The unit is set in the constructor and
 * cannot be changed later.
 */
using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events
{
    public class UnitChangedEventArgs : EventArgs
    {
        #region Construction

        public UnitChangedEventArgs(Unit unit)
        {
            Unit = unit;
        }

        #endregion

        #region Properties

        public Unit Unit
        {
            get;
        }

        #endregion
    }
}

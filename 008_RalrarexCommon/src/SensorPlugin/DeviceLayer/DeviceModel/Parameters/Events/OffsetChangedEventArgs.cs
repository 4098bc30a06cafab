/*
 * Event data holding the new offset value for offset-change handlers; the value is set once in the
 * constructor.
 */
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events
{
    public class OffsetChangedEventArgs : EventArgs
    {
        #region Construction

        public OffsetChangedEventArgs(double offset)
        {
            Offset = offset;
        }

        #endregion

        #region Properties

        public double Offset
        {
            get;
        }

        #endregion
    }
}

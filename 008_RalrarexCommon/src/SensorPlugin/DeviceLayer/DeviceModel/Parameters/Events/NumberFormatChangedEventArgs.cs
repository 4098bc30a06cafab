/*
 * Carries the new number format to handlers of a number-format change. The value is set once in
 * the constructor and is read-only afterward.
 */
using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events
{
    public class NumberFormatChangedEventArgs : EventArgs
    {
        #region Onstruction

        public NumberFormatChangedEventArgs(NumberFormat numberFormat)
        {
            NumberFormat = numberFormat;
        }

        #endregion

        #region Properties

        public NumberFormat NumberFormat
        {
            get;
        }

        #endregion
    }
}

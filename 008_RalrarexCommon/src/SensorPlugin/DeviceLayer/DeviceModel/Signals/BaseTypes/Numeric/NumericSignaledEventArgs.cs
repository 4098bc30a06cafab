using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric
{
    /// <summary>
    /// Carries one scaled sample, which may be NaN, together with the time it was acquired.
    /// </summary>
    public class NumericSignaledEventArgs : EventArgs
    {
        public NumericSignaledEventArgs(double value, DateTime acquisitionTime)
        {
            Value = value;
            AcquisitionTime = acquisitionTime;
        }

        public double Value { get; }

        public DateTime AcquisitionTime { get; }
    }
}

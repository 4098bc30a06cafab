using System;
using System.Collections.Generic;
using Ralrarex.Common.Signals;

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

        /// <summary>
        /// The signal's values are scaled when it is raised, so this is <see cref="Value"/>.
        /// </summary>
        public double ScaledValue => Value;

        /// <summary>
        /// The samples the event brings: the one value with its acquisition time.
        /// </summary>
        public IEnumerable<Sample<double>> Samples => new[] { new Sample<double>(Value, AcquisitionTime) };
    }
}

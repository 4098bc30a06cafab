using System;
using System.Collections.Generic;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State
{
    /// <summary>
    /// Carries one sampled state value together with the time it was acquired.
    /// </summary>
    public class StateSignaledEventArgs : EventArgs
    {
        public StateSignaledEventArgs(int value, DateTime acquisitionTime)
        {
            Value = value;
            AcquisitionTime = acquisitionTime;
        }

        public int Value { get; }

        public DateTime AcquisitionTime { get; }

        /// <summary>
        /// The samples the event brings: the one state with its acquisition time.
        /// </summary>
        public IEnumerable<Sample<int>> Samples => new[] { new Sample<int>(Value, AcquisitionTime) };
    }
}

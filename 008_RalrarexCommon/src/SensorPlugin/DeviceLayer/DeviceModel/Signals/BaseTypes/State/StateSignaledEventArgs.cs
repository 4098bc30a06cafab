using System;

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
    }
}

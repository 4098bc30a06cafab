using System;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// One value of a signal with the time it was acquired.
    /// </summary>
    public class Sample<T> : ISample<T>
    {
        public Sample(T value, DateTime acquisitionTime)
        {
            Value = value;
            AcquisitionTime = acquisitionTime;
        }

        public T Value { get; }

        public DateTime AcquisitionTime { get; }
    }
}

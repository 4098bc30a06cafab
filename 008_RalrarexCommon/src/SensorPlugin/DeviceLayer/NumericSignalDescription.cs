using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    /// <summary>
    /// Describes a numeric signal with its scaling factor; the defaults are factor 1 and a 100 ms
    /// sampling interval.
    /// </summary>
    public class NumericSignalDescription : DeviceSignalDescriptionBase
    {
        public NumericSignalDescription(Enum requiredStateFlag, string name, string signalId,
                                        double factor = 1, double intervalMs = 100) 
            : base(requiredStateFlag, name, signalId, intervalMs)
        {
            Factor = factor;
        }

        public double Factor { get; }
    }
}

using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    /// <summary>
    /// Describes a state signal; the default sampling interval is 100 ms.
    /// </summary>
    public class StateSignalDescription : DeviceSignalDescriptionBase
    {
        public StateSignalDescription(Enum requiredStateFlag, string name, string signalId,
                                        double intervalMs = 100) 
            : base(requiredStateFlag, name, signalId, intervalMs)
        {
        }
    }
}

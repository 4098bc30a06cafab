/*
 * Describes a state signal by the state flag it requires, its name, its signal id and its sampling
 * interval, which is 100 ms unless given.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public class StateSignalDescription : DeviceSignalDescriptionBase
    {
        /// <summary>
        /// Passes everything unchanged to the base. The title-source constructor hands in a null
        /// name when the signal keeps its own title.
        /// </summary>
        public StateSignalDescription(Enum requiredStateFlag, string name, string signalId,
                                        double intervalMs = 100) 
            : base(requiredStateFlag, name, signalId, intervalMs)
        {
        }

        /// <summary>
        /// The title comes from the selected state (its description) or stays the signal's own.
        /// </summary>
        public StateSignalDescription(Enum requiredStateFlag, TitleSource titleSource, string signalId,
                                        double intervalMs = 100)
            : this(requiredStateFlag, titleSource == TitleSource.StateFlag ? requiredStateFlag.GetDescription() : null,
                   signalId, intervalMs)
        {
        }
    }
}

/*
 * Immutable record of one signal choice: the state flag that selects it, plus its display name,
 * sensor signal ID and interval in milliseconds. DeviceSignalDescriptor matches RequiredStateFlag
 * against a state, and DeviceSignal copies the other three values.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public abstract class DeviceSignalDescriptionBase : IDeviceSignalDescription
    {
        protected DeviceSignalDescriptionBase(Enum requiredStateFlag, string name, string signalId, double intervalMs)
        {
            RequiredStateFlag = requiredStateFlag;
            Name = name;
            SignalId = signalId;
            IntervalMs = intervalMs;
        }

        public Enum RequiredStateFlag { get; }

        public string Name { get; }

        public string SignalId { get; }

        public double IntervalMs { get; }
    }
}

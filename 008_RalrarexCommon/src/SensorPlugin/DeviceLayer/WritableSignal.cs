/*
 * Passes writes through to a writable IO-Link signal; AssignBaseSignal must hand it a
 * WritableIoLinkSignal<T> before Write is called.
 */
using System;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public class WritableSignal<T> : DeviceSignal, IWritableSignal<T>
    {
        private WritableIoLinkSignal<T> _signal;
        public WritableSignal(string title, string signalId)
            : base(title, signalId, 0)
        {
        }

        public WritableSignal(DeviceSignalDescriptor signalDescriptor) : base(signalDescriptor)
        {
        }

        public void Write(T value)
        {
            _signal.Write(value);
        }

        public override void AssignBaseSignal(ISignal signal)
        {
            // Any other signal type, or null, throws; for null the message carries no id.
            _signal = signal as WritableIoLinkSignal<T> 
                      ?? throw new Exception("No writable signal found for id " + signal?.Id);

            BaseSignal = signal;
        }
    }
}

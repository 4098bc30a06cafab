/*
 * Relays a device state signal as integer values through the Signaled event. AssignBaseSignal ends
 * any running subscription, stores the new source and subscribes again. SubscribeBaseSignal picks
 * a branch by the source's element type, samples it every Interval milliseconds and converts each
 * sample to int, with bool becoming 1 or 0.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State
{
    public class StateSignal : DeviceSignal, IStateSignal
    {
        public StateSignal(string title, string signalId, double interval) 
            : base(title, signalId, interval)
        {
        }

        public StateSignal(DeviceSignalDescriptor signalDescriptor) : base(signalDescriptor)
        {
        }

        public event EventHandler<StateSignaledEventArgs> Signaled;

        public void SubscribeBaseSignal()
        {
            if (BaseSignal is Signal<bool> boolSignal)
            {
                // Sample keeps only the latest value per Interval, so a state that flips and flips
                // back within one period may never be raised.
                Subscription = boolSignal.Sample(TimeSpan.FromMilliseconds(Interval)).Subscribe(
                    new AnonymousObserver<Sample<bool>>(sample => SignalChanged(sample.Value ? 1 : 0, sample.AcquisitionTime))
                );
            }
            else if (BaseSignal is Signal<uint> intSignal)
            {
                // In the default unchecked context the int cast keeps the low 32 bits, so uint
                // 4294967295 arrives as -1; the ulong and long branches cast the same way.
                Subscription = intSignal.Sample(TimeSpan.FromMilliseconds(Interval)).Subscribe(
                    new AnonymousObserver<Sample<uint>>(sample => SignalChanged((int)sample.Value, sample.AcquisitionTime))
                );
            }
            else if (BaseSignal is Signal<ulong> ulongSignal)
            {
                // The J1939 and Flex sensors' own state signals.
                Subscription = ulongSignal.Sample(TimeSpan.FromMilliseconds(Interval)).Subscribe(
                    new AnonymousObserver<Sample<ulong>>(sample => SignalChanged((int)sample.Value, sample.AcquisitionTime))
                );
            }
            else if (BaseSignal is Signal<long> longSignal)
            {
                Subscription = longSignal.Sample(TimeSpan.FromMilliseconds(Interval)).Subscribe(
                    new AnonymousObserver<Sample<long>>(sample => SignalChanged((int)sample.Value, sample.AcquisitionTime))
                );
            }
            else
            {
                // Only bool, uint, ulong and long signals are supported; any other type fails at
                // assignment.
                throw new InvalidDeviceModelException("Proper signal for device not found");
            }
        }

        public void UnsubscribeBaseSignal()
        {
            // Clearing the field makes a second call do nothing.
            Subscription?.Dispose();
            Subscription = null;
        }

        public override void AssignBaseSignal(ISignal signal)
        {
            // The old subscription has to end before BaseSignal changes, so the previous source
            // stops raising Signaled.
            UnsubscribeBaseSignal();
            BaseSignal = signal;
            SubscribeBaseSignal();
        }

        private void SignalChanged(int value, DateTime acquisitionTime)
        {
            Signaled?.Invoke(this, new StateSignaledEventArgs(value, acquisitionTime));
        }
    }
}

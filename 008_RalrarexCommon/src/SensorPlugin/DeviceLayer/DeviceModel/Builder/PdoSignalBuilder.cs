/*
 * Builds a signal that pairs a readable StateSignal with a WritableSignal<T>. Each one comes from
 * its own descriptor when one is given, or else from Title and Id. Both share TitleToolTip, are
 * passed to TBuilderOf, and the result is registered in the container. Each Build call creates new
 * signals.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public class PdoSignalBuilder<TBuilderOf, T> :
        IPdoSignalBuilder
    where TBuilderOf : IDeviceSignal
    {
        /// <summary>
        /// Default 500; used only for the state signal, and only when SignalDescriptor is null.
        /// </summary>
        public double IntervalMs { get; set; } = 500;
        public string Title { get; set; }
        public string TitleToolTip { get; set; }
        public string Id { get; set; }
        public DeviceSignalDescriptor SignalDescriptor { get; set; }
        public DeviceSignalDescriptor WriteSignalDescriptor { get; set; }

        public bool IsBuilderOf<T2>()
        {
            return typeof(T2) == typeof(TBuilderOf);
        }

        public virtual IDeviceSignal Build(ISignalContainer signalContainer)
        {
            if (signalContainer == null)
                throw new ArgumentNullException(nameof(signalContainer));

            var saveSignalDescriptor = SignalDescriptor != null;
            var writeSignalDescriptor = WriteSignalDescriptor != null;
            var stateSignal = saveSignalDescriptor
                ? new StateSignal(SignalDescriptor)
                : new StateSignal(Title, Id, IntervalMs);
            // Without WriteSignalDescriptor, the writable signal reuses Title and gets Id with a
            // SET_ prefix; for example, Id MOTOR gives SET_MOTOR.
            var writableSavedState = writeSignalDescriptor
                ? new WritableSignal<T>(WriteSignalDescriptor)
                : new WritableSignal<T>(Title, "SET_" + Id);
            stateSignal.TitleToolTip = TitleToolTip;
            writableSavedState.TitleToolTip = TitleToolTip;

            // TBuilderOf needs a public constructor that takes the state signal and then the
            // writable signal.
            var deviceSignal = Activator.CreateInstance(typeof(TBuilderOf), stateSignal, writableSavedState) as IDeviceSignal;
            signalContainer.AddSignal<TBuilderOf>(deviceSignal);
            return deviceSignal;
        }
    }
}

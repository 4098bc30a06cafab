/*
 * Builds a state signal, either from SignalDescriptor or from Title, Id and IntervalMs. It sets
 * the tooltip, wraps the signal in TBuilderOf and registers it in the given container, creating a
 * new signal on each Build call.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public class StateSignalBuilder<TBuilderOf> :
        IStateSignalBuilder
    where TBuilderOf : IDeviceSignal
    {
        /// <summary>
        /// Default 100; ignored when SignalDescriptor is set.
        /// </summary>
        public double IntervalMs { get; set; } = 100;
        public string Title { get; set; }
        public string TitleToolTip { get; set; }
        public string Id { get; set; }
        public DeviceSignalDescriptor SignalDescriptor { get; set; }

        public bool IsBuilderOf<T2>()
        {
            return typeof(T2) == typeof(TBuilderOf);
        }

        public virtual IDeviceSignal Build(ISignalContainer signalContainer)
        {
            if (signalContainer == null)
                throw new ArgumentNullException(nameof(signalContainer));

            var stateSignal = SignalDescriptor != null ? new StateSignal(SignalDescriptor) : new StateSignal(Title, Id, IntervalMs);
            stateSignal.TitleToolTip = TitleToolTip;

            // TBuilderOf needs a public constructor taking the StateSignal.
            var deviceSignal = Activator.CreateInstance(typeof(TBuilderOf), stateSignal) as IDeviceSignal;
            signalContainer.AddSignal<TBuilderOf>(deviceSignal);
            return deviceSignal;
        }
    }
}

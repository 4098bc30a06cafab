/*
 * Builds a state signal from a descriptor or from title, id and interval, and returns it either as
 * it is or inside the TBuilderOf wrapper.
 */
using System;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders
{
    /// <summary>
    /// Builds a state signal and wraps it in <typeparamref name="TBuilderOf"/>, whose constructor
    /// takes the state signal.
    /// </summary>
    public class StateSignalBuilder<TBuilderOf> : IDeviceSignalBuilder
        where TBuilderOf : IDeviceSignal
    {
        public string Title { get; set; }
        public string TitleToolTip { get; set; }
        public string Id { get; set; }
        public double IntervalMs { get; set; } = 100;
        public DeviceSignalDescriptor SignalDescriptor { get; set; }

        /// <summary>
        /// True only for exactly TBuilderOf, not for its base types or interfaces.
        /// </summary>
        public bool IsBuilderOf<T>() where T : IDeviceSignal
        {
            return typeof(T) == typeof(TBuilderOf);
        }

        public IDeviceSignal Build(IComponentContext componentContext)
        {
            // Title, Id and IntervalMs (default 100 ms) are ignored when a descriptor is set; the
            // tooltip applies in both cases.
            var stateSignal = SignalDescriptor != null ? new StateSignal(SignalDescriptor) : new StateSignal(Title, Id, IntervalMs);
            stateSignal.TitleToolTip = TitleToolTip;
            // A wrapper type needs a public constructor taking one StateSignal, or Activator
            // throws.
            return stateSignal is TBuilderOf ? stateSignal : (IDeviceSignal) Activator.CreateInstance(typeof(TBuilderOf), stateSignal);
        }
    }
}

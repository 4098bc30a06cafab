using System;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders
{
    /// <summary>
    /// Builds a state signal paired with a writable signal of value type T and wraps both in
    /// <typeparamref name="TBuilderOf"/>, whose constructor takes them in that order. Each half
    /// uses its own descriptor when one is set; the writable half otherwise takes the Id prefixed
    /// with "SET_".
    /// </summary>
    public class PdoSignalBuilder<TBuilderOf, T> : IPdoSignalBuilder
        where TBuilderOf : IDeviceSignal
    {
        public string Title { get; set; }
        public string TitleToolTip { get; set; }
        public string Id { get; set; }
        public double IntervalMs { get; set; } = 500;
        public DeviceSignalDescriptor SignalDescriptor { get; set; }
        public DeviceSignalDescriptor WriteSignalDescriptor { get; set; }

        public bool IsBuilderOf<T2>() where T2 : IDeviceSignal
        {
            return typeof(T2) == typeof(TBuilderOf);
        }

        public IDeviceSignal Build(IComponentContext componentContext)
        {
            var stateSignal = SignalDescriptor != null ? new StateSignal(SignalDescriptor) : new StateSignal(Title, Id, IntervalMs);
            var writableSignal = WriteSignalDescriptor != null ? new WritableSignal<T>(WriteSignalDescriptor) : new WritableSignal<T>(Title, "SET_" + Id);
            stateSignal.TitleToolTip = TitleToolTip;
            writableSignal.TitleToolTip = TitleToolTip;
            return (IDeviceSignal)Activator.CreateInstance(typeof(TBuilderOf), stateSignal, writableSignal);
        }
    }
}

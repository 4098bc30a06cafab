using System;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders
{
    /// <summary>
    /// Builds a numeric signal paired with a writable signal of value type T and wraps both in
    /// <typeparamref name="TBuilderOf"/>, whose constructor takes them in that order.
    /// </summary>
    public class PdoNumericSignalBuilder<TBuilderOf, T> : IDeviceSignalBuilder
        where TBuilderOf : IDeviceSignal
    {
        public string Title { get; set; }
        public string TitleToolTip { get; set; }
        public string Id { get; set; }
        public double IntervalMs { get; set; } = 100;
        public DeviceSignalDescriptor SignalDescriptor { get; set; }

        public bool IsBuilderOf<T2>() where T2 : IDeviceSignal
        {
            return typeof(T2) == typeof(TBuilderOf);
        }

        /// <summary>
        /// A descriptor, when set, replaces Title, Id and IntervalMs of the numeric half. The
        /// writable half takes the Id prefixed with "SET_".
        /// </summary>
        public IDeviceSignal Build(IComponentContext componentContext)
        {
            var numericSignal = SignalDescriptor != null
                ? new NumericSignal(SignalDescriptor)
                : new NumericSignal(Title, Id, IntervalMs);
            var writableSignal = new WritableSignal<T>(Title, "SET_" + Id);
            numericSignal.TitleToolTip = TitleToolTip;
            writableSignal.TitleToolTip = TitleToolTip;
            return (IDeviceSignal) Activator.CreateInstance(typeof(TBuilderOf), numericSignal, writableSignal);
        }
    }
}

/*
 * Builds a numeric device signal. A NumericSignal is created from SignalDescriptor when one is
 * set, or else from Title, Id and IntervalMs. It is wrapped in TBuilderOf, registered in the given
 * container, and then receives Factor, Unit and NumberFormat. No built instance is kept, so each
 * Build call creates and registers a new signal.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public class NumericSignalBuilder<TBuilderOf> :
        INumericSignalBuilder
    where TBuilderOf : IDeviceSignal
    {
        public string Title { get; set; }
        public string TitleToolTip { get; set; }
        public string Id { get; set; }
        public DeviceSignalDescriptor SignalDescriptor { get; set; }
        /// <summary>
        /// Passed unchanged to whichever NumericSignal constructor is used; null by default.
        /// </summary>
        public Func<double, double> SetNaNIfOutOfRangeFunc { get; set; } = null;

        public double Factor { get; set; } = 1;

        public double IntervalMs { get; set; } = 100;

        public Unit Unit { get; set; } = Unit.None;

        public NumberFormat NumberFormat { get; set; } = NumberFormat.FixedDecimal;

        public event EventHandler<FactorChangedEventArgs> FactorChanged;

        public event EventHandler<UnitChangedEventArgs> UnitChanged;

        public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged;

        /// <summary>
        /// Compares exact types, so asking with a base class or interface of TBuilderOf returns
        /// false.
        /// </summary>
        public bool IsBuilderOf<T2>()
        {
            return typeof(T2) == typeof(TBuilderOf);
        }

        public virtual IDeviceSignal Build(ISignalContainer signalContainer)
        {
            if (signalContainer == null)
                throw new ArgumentNullException(nameof(signalContainer));

            // A descriptor takes precedence; then Title, Id and IntervalMs are not used for the
            // signal.
            var numericSignal = SignalDescriptor != null
                ? new NumericSignal(SignalDescriptor, SetNaNIfOutOfRangeFunc)
                : new NumericSignal(Title, Id, IntervalMs, SetNaNIfOutOfRangeFunc);

            numericSignal.TitleToolTip = TitleToolTip;

            var deviceSignal = Activator.CreateInstance(typeof(TBuilderOf), numericSignal) as INumericSignal;
            // The signal is registered before Factor, Unit and NumberFormat are assigned to it.
            signalContainer.AddSignal<TBuilderOf>(deviceSignal);
            AssignPropertiesTo(deviceSignal);
            return deviceSignal;
        }

        private void AssignPropertiesTo(INumericSignal signal)
        {
            signal.Factor = Factor;
            signal.Unit = Unit;
            signal.NumberFormat = NumberFormat;
        }
    }
}

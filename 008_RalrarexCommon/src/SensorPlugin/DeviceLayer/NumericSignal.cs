/*
 * Turns a raw device signal into a sampled stream of scaled doubles raised through the Signaled
 * event. AssignBaseSignal wraps the source in a ScaledSignal whose conversion turns raw values
 * above a per-type ceiling into NaN, computes Offset plus raw times Factor, and then applies the
 * optional ParameterBasedValueConverter. SubscribeBaseSignal samples that wrapper every Interval
 * milliseconds and passes each value through the out-of-range function before raising Signaled.
 * Factor, Unit and NumberFormat follow either providing parameters, whose change events are
 * forwarded, or the NumericSignalDescription read in UpdateBaseSignalProperties; whichever sets
 * them last wins.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Unit = Ralrarex.Common.Utils.Unit;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric
{
    public class NumericSignal : DeviceSignal, INumericSignal
    {
        /// <summary>
        /// Maps a scaled value to itself or to NaN. Every assignment substitutes identity for null,
        /// so sampling can call it without a check.
        /// </summary>
        private Func<double, double> _setNaNIfOutOfRangeFunc;
        private IFactorProvidingParameter _factorProvidingParameter;
        private IUnitProvidingParameter _unitProvidingParameter;
        private INumberFormatProvidingParameter _numberFormatProvidingParameter;

        public NumericSignal(string title, string signalId, double interval, Func<double, double> setNaNIfOutOfRangeFunc = null)
            : base(title, signalId, interval)
        {
            _setNaNIfOutOfRangeFunc = setNaNIfOutOfRangeFunc ?? (value => value);
        }
        
        public NumericSignal(DeviceSignalDescriptor signalDescriptor, Func<double, double> setNaNIfOutOfRangeFunc = null) : base(signalDescriptor)
        {
            _setNaNIfOutOfRangeFunc = setNaNIfOutOfRangeFunc ?? (value => value);
        }

        public event EventHandler<NumericSignaledEventArgs> Signaled;
        
        public event EventHandler<UnitChangedEventArgs> UnitChanged;

        /// <summary>
        /// Starts at 1 so raw values pass through unscaled until a description or a provider sets a
        /// factor.
        /// </summary>
        public double Factor { get; set; } = 1;

        public event EventHandler<FactorChangedEventArgs> FactorChanged;
        
        public Unit Unit { get; set; }
        
        public NumberFormat NumberFormat { get; set; }

        public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged;

        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

        /// <summary>
        /// Added after scaling: Offset + raw * Factor, as the numeric parameters show their values.
        /// </summary>
        public double Offset { get; set; }

        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        /// <summary>
        /// Read on every conversion, so assigning or clearing it changes the next value without
        /// reassigning the base signal.
        /// </summary>
        public IParameterBasedValueConverter<double> ParameterBasedValueConverter { get; set; }

        /// <summary>
        /// Each providing parameter hands its current value over when set and every change after.
        /// </summary>
        public IFactorProvidingParameter FactorProvidingParameter
        {
            get => _factorProvidingParameter;
            set
            {
                _factorProvidingParameter = value;
                Factor = value.Factor;
                // Stores the factor from the event args, then re-raises the same args with this
                // signal as sender, so listeners see the new factor already applied.
                value.FactorChanged += (sender, e) => { Factor = e.Factor; FactorChanged?.Invoke(this, e); };
            }
        }

        public IUnitProvidingParameter UnitProvidingParameter
        {
            get => _unitProvidingParameter;
            set
            {
                _unitProvidingParameter = value;
                Unit = value.Unit;
                // Reads the unit back from the provider held in the field rather than from the
                // event args, then re-raises the args with this signal as sender.
                value.UnitChanged += (sender, e) => { Unit = _unitProvidingParameter.Unit; UnitChanged?.Invoke(this, e); };
            }
        }

        public INumberFormatProvidingParameter NumberFormatProvidingParameter
        {
            get => _numberFormatProvidingParameter;
            set
            {
                _numberFormatProvidingParameter = value;
                NumberFormat = value.NumberFormat;
                // Same pattern as for the unit: the format is read from the stored provider, then
                // the args are re-raised with this signal as sender.
                value.NumberFormatChanged += (sender, e) => { NumberFormat = _numberFormatProvidingParameter.NumberFormat; NumberFormatChanged?.Invoke(this, e); };
            }
        }

        public void SubscribeBaseSignal()
        {
            // The cast throws InvalidCastException unless BaseSignal is a Signal<double>, so this
            // relies on AssignBaseSignal having set it. Sample passes on at most the latest value
            // per period: with Interval 100 that is up to ten Signaled events a second, and values
            // inside a period are dropped.
            Subscription = ((Signal<double>)BaseSignal).Sample(TimeSpan.FromMilliseconds(Interval)).Subscribe(
                new AnonymousObserver<Sample<double>>(sample => SignalChanged(_setNaNIfOutOfRangeFunc(sample.Value), sample.AcquisitionTime))
            );
        }

        public void UnsubscribeBaseSignal()
        {
            // Disposing ends the Rx subscription; clearing the field makes a second call do
            // nothing.
            Subscription?.Dispose();
            Subscription = null;
        }

        public override void AssignBaseSignal(ISignal signal)
        {
            // The old source must stop before BaseSignal changes, or it would keep raising
            // Signaled alongside the new one.
            UnsubscribeBaseSignal();
            // Only int, uint and float sources (IO-Link) and long, ulong and double sources (the
            // J1939 and Flex sensors' own signals) are accepted; each is wrapped so values are
            // scaled before they reach subscribers.
            BaseSignal = signal is Signal<int> signalInt
                ? CreateScaledSignal(signalInt)
                : signal is Signal<uint> signalUnsignedInt
                ? CreateScaledSignal(signalUnsignedInt)
                : signal is Signal<float> signalFloat
                ? CreateScaledSignal(signalFloat)
                : signal is Signal<long> signalLong
                ? CreateScaledSignal(signalLong)
                : signal is Signal<ulong> signalUnsignedLong
                ? CreateScaledSignal(signalUnsignedLong)
                : signal is Signal<double> signalDouble
                ? CreateScaledSignal(signalDouble)
                : throw new InvalidDeviceModelException("Proper signal for device not found");
            // Subscribing here means Signaled fires for the new source without any further call.
            SubscribeBaseSignal();
        }
        
        protected override IDeviceSignalDescription UpdateBaseSignalProperties()
        {
            // Any other description type throws InvalidCastException, and its message is just the
            // interface name.
            if (!(base.UpdateBaseSignalProperties() is NumericSignalDescription numericDescription))
            {
                throw new InvalidCastException(nameof(IDeviceSignalDescription));
            }

            // Factor and offset are read at each scaling call, so new ones also apply to a signal
            // that is already assigned.
            Factor = numericDescription.Factor;
            Offset = numericDescription.Offset;
            // A description of the longer form also carries the unit, format, offset and range of
            // the signal for its state.
            if (numericDescription.HasNumericProperties)
            {
                Unit = numericDescription.Unit;
                NumberFormat = numericDescription.NumberFormat;
                Offset = numericDescription.Offset;
                MinValue = numericDescription.MinValue;
                MaxValue = numericDescription.MaxValue;
                // A description without its own function resets this to identity, dropping any
                // function given at construction.
                _setNaNIfOutOfRangeFunc = numericDescription.SetScaledValueNaNIfOutOfRangeFunc ?? (value => value);
            }

            return numericDescription;
        }

        private void SignalChanged(double value, DateTime acquisitionTime)
        {
            Signaled?.Invoke(this, new NumericSignaledEventArgs(value, acquisitionTime));
        }
        
        private ISignal CreateScaledSignal(Signal<int> signal)
        {
            // The thresholds here are exact. An int raw value above 2147483637 (int.MaxValue - 10)
            // becomes NaN, so 2147483640 reads as NaN while 2147483637 is still scaled.
            return new ScaledSignal<int>(Title, signal, value => ScaleAndCutOnThreshold(value, int.MaxValue - 10));
        }
        private ISignal CreateScaledSignal(Signal<uint> signal)
        {
            // Likewise for uint: raw values above 4294967285 become NaN.
            return new ScaledSignal<uint>(Title, signal, value => ScaleAndCutOnThreshold(value, uint.MaxValue - 10));
        }
        private ISignal CreateScaledSignal(Signal<float> signal)
        {
            return new ScaledSignal<float>(Title, signal, value => ScaleAndCutOnThreshold(value, float.MaxValue - 1));
        }
        private ISignal CreateScaledSignal(Signal<long> signal)
        {
            return new ScaledSignal<long>(Title, signal, value => ScaleAndCutOnThreshold(value, long.MaxValue - 10));
        }
        private ISignal CreateScaledSignal(Signal<ulong> signal)
        {
            return new ScaledSignal<ulong>(Title, signal, value => ScaleAndCutOnThreshold(value, ulong.MaxValue - 10));
        }
        private ISignal CreateScaledSignal(Signal<double> signal)
        {
            // With double.MaxValue as the ceiling only positive infinity is cut; a NaN input stays
            // NaN through the scaling.
            return new ScaledSignal<double>(Title, signal, value => ScaleAndCutOnThreshold(value, double.MaxValue));
        }

        private double ScaleAndCutOnThreshold(double value, double threshold)
        {
            // The ceiling is checked on the raw value before scaling, so a cut value never reaches
            // the converter.
            if (value > threshold)
            {
                return double.NaN;
            }

            // A parameter-based converter (a unit chosen on the device) applies to the scaled value.
            var scaledValue = Offset + value * Factor;
            // For example, Factor 0.1 and Offset -40 give raw 500 a scaled value of -40 + 50 = 10,
            // which is the result when no converter is set.
            return ParameterBasedValueConverter?.Convert(scaledValue) ?? scaledValue;
        }
    }
}

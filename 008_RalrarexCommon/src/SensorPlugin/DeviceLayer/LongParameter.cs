/*
 * Wraps one integer device variable, signed or unsigned 64-bit, as a parameter with a raw Value
 * and a ScaledValue. ScaledValue comes from Factor and Offset, or from a custom scaling when one
 * is set. A write first goes through a NumericLimiter, whose bounds are kept in scaled units and
 * converted back to raw units on each write. It is then checked against the variable's allowed
 * value items and reaches the device only when the value actually changed. Unit, factor, offset,
 * limiter and number format can each come from a providing parameter, which is read once when
 * attached and then followed through its change event until Dispose. Named device states map raw
 * values to flags and titles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long
{
    public class LongParameter : DeviceParameter<ISensorVariable>, ILongParameter, IHaveCustomScaling<long, double>
    {
        private static readonly ILogger Logger = Logger<LongParameter>.Create();
        /// <summary>
        /// Named states keyed by their raw value, so each raw value has at most one state and
        /// AddState rejects a second one.
        /// </summary>
        private readonly Dictionary<long, DeviceState> _states = new Dictionary<long, DeviceState>();
        /// <summary>
        /// Factor 1 with offset 0 by default, so ScaledValue equals Value until a factor, offset or
        /// custom scaling is set.
        /// </summary>
        private double _factor = 1;
        private IFactorProvidingParameter _factorProvidingParameter;
        /// <summary>
        /// Starts as a 0..0 limiter, which counts as not set, so AssignDevice fills its bounds from
        /// the variable's range.
        /// </summary>
        private INumericLimiter _limiter = new NumericLimiter();
        private double _offset;
        private IOffsetProvidingParameter _offsetProvidingParameter;
        private ILimiterProvidingParameter _limiterProvidingParameter;
        private Unit _unit = Unit.None;
        private IUnitProvidingParameter _unitProvidingParameter;
        private NumberFormat _numberFormat;
        private INumberFormatProvidingParameter _numberFormatProvidingParameter;

        /// <summary>
        /// When set, it replaces factor and offset in both directions of ScaledValue; the raw Value
        /// setter still limits using Factor and Offset.
        /// </summary>
        private IDeviceParameterScaling<long, double> _customScaling;

        public LongParameter(string variableId, int subIndex)
            : base(variableId, subIndex)
        {
        }

        /// <summary>
        /// The scaled value then follows the given scaling instead of factor and offset.
        /// </summary>
        public void OverrideDefaultScaling(IDeviceParameterScaling<long, double> scaling)
        {
            // Not null-checked; passing null brings back factor and offset scaling.
            _customScaling = scaling;
        }

        public LongParameter(string variableId, int subIndex, ulong cyclicUpdateTimeMs)
            : base(variableId, subIndex, cyclicUpdateTimeMs)
        {
        }

        public NumberFormat NumberFormat
        {
            get { return _numberFormat; }
            set
            {
                // Equal formats raise no event, so re-applying a provider's unchanged format stays
                // silent.
                if (_numberFormat.Equals(value))
                {
                    return;
                }
                _numberFormat = value;
                NumberFormatChanged?.Invoke(this, new NumberFormatChangedEventArgs(_numberFormat));
            }
        }

        public INumberFormatProvidingParameter NumberFormatProvidingParameter
        {
            get { return _numberFormatProvidingParameter; }
            set
            {
                // Like the other providing parameters: null is ignored and the provider's current
                // format is taken over before subscribing.
                if (value == null || ReferenceEquals(_numberFormatProvidingParameter, value))
                {
                    return;
                }

                if (_numberFormatProvidingParameter != null)
                {
                    // Unhooks the previous provider so its later changes no longer reach this
                    // parameter.
                    _numberFormatProvidingParameter.NumberFormatChanged -= NumberFormatProvidingParameter_NumberFormatChanged;
                }

                _numberFormatProvidingParameter = value;
                UpdateNumberFormatFromProvidingParameter();
                _numberFormatProvidingParameter.NumberFormatChanged += NumberFormatProvidingParameter_NumberFormatChanged;
            }
        }

        /// <summary>
        /// State reported while the raw value matches no registered state.
        /// </summary>
        public DeviceState DefaultDeviceState { get; set; }

        public DeviceState ActualDeviceState
        {
            get
            {
                DeviceState deviceState;
                // DefaultDeviceState when the current raw value has no registered state; null when
                // there is none either, which callers turn into BasicParameterStates.Unknown.
                return !_states.TryGetValue(Value, out deviceState) ? DefaultDeviceState : deviceState;
            }
        }

        public string ActualStateTitle => ActualDeviceState?.Title ?? BasicParameterStates.Unknown.ToString();

        public Enum ActualStateFlag => ActualDeviceState?.Flag ?? BasicParameterStates.Unknown;

        public event EventHandler<UnitChangedEventArgs> UnitChanged;

        public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged;

        public event EventHandler<FactorChangedEventArgs> FactorChanged;

        public event EventHandler<LimiterChangedEventArgs> LimiterChanged;

        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;


        public virtual long Value
        {
            // Read straight from the variable each time; nothing is cached in this class.
            get { return GetDeviceValue(); }

            set
            {
                long limitedValue;
                // Limit works in raw units: with Limiter 0..100, Factor 0.1 and Offset 0 the raw
                // bounds are 0..1000, so setting 1500 writes 1000. When Limit returns false,
                // nothing is written.
                if (Limiter.Limit(value, Factor, Offset, out limitedValue))
                {
                    SetDeviceValue(limitedValue);
                }
            }
        }

        public double ScaledValue
        {
            get
            {
                if (_customScaling != null)
                {
                    // The custom scaling receives the raw value, and its result is returned
                    // without RoundRobust.
                    return _customScaling.Scale(Value);
                }

                // Example: raw 250 with Factor 0.1 and Offset -5 gives -5 + 25 = 20.
                return (Offset + Value * Factor).RoundRobust();
            }
            set
            {
                if (_customScaling != null)
                {
                    // Goes through the Value setter, so the limiter, value-item check and
                    // write-on-change rule still apply.
                    Value = _customScaling.Unscale(value);
                    return;
                }

                long unscaledLongValue;
                // Inverse of the getter: 20 with Factor 0.1 and Offset -5 gives (20 + 5) / 0.1 =
                // 250. If the result fails the conversion to long, the write is dropped without a
                // message.
                var unscaledDoubleValue = ((value - Offset) / Factor).RoundRobust();
                if (unscaledDoubleValue.TryConvertToInt64(out unscaledLongValue))
                {
                    Value = unscaledLongValue;
                }
            }
        }

        public override object ValueObject
        {
            get { return Value; }
            set
            {
                long numericValue;
                // Values that fail the conversion are ignored silently; converted values take the
                // same limited path as Value.
                if (value.TryConvertToInt64(out numericValue))
                {
                    Value = numericValue;
                }
            }
        }

        public IFactorProvidingParameter FactorProvidingParameter
        {
            get { return _factorProvidingParameter; }
            set
            {
                // Null and the current provider are ignored, so a provider can be replaced but not
                // removed. The new provider's factor is copied before its event is hooked, so its
                // present value is taken over immediately.
                if (value == null || _factorProvidingParameter == value)
                {
                    return;
                }

                if (_factorProvidingParameter != null)
                {
                    _factorProvidingParameter.FactorChanged -= FactorProvidingParameter_FactorChanged;
                }

                _factorProvidingParameter = value;
                UpdateFactorFromProvidingParameter();
                _factorProvidingParameter.FactorChanged += FactorProvidingParameter_FactorChanged;
            }
        }

        public IUnitProvidingParameter UnitProvidingParameter
        {
            get { return _unitProvidingParameter; }
            set
            {
                // Same pattern as FactorProvidingParameter: the unit is copied from the new
                // provider, then its UnitChanged is followed.
                if (value == null || _unitProvidingParameter == value)
                {
                    return;
                }

                if (_unitProvidingParameter != null)
                {
                    _unitProvidingParameter.UnitChanged -= UnitProvidingParameter_UnitChanged;
                }

                _unitProvidingParameter = value;
                UpdateUnitFromProvidingParameter();
                _unitProvidingParameter.UnitChanged += UnitProvidingParameter_UnitChanged;
            }
        }

        public ILimiterProvidingParameter LimiterProvidingParameter
        {
            get { return _limiterProvidingParameter; }
            set
            {
                // Same pattern: the provider's limiter object itself becomes this parameter's
                // Limiter, then later replacements are followed.
                if (value == null || _limiterProvidingParameter == value)
                {
                    return;
                }

                if (_limiterProvidingParameter != null)
                {
                    _limiterProvidingParameter.LimiterChanged -= LimiterProvidingParameter_LimiterChanged;
                }

                _limiterProvidingParameter = value;
                UpdateLimiterFromProvidingParameter();
                _limiterProvidingParameter.LimiterChanged += LimiterProvidingParameter_LimiterChanged;
            }
        }

        public IOffsetProvidingParameter OffsetProvidingParameter
        {
            get { return _offsetProvidingParameter; }
            set
            {
                // Same pattern: the offset is copied from the new provider, then its OffsetChanged
                // is followed.
                if (value == null || _offsetProvidingParameter == value)
                {
                    return;
                }

                if (_offsetProvidingParameter != null)
                {
                    _offsetProvidingParameter.OffsetChanged -= OffsetProvidingParameter_OffsetChanged;
                }

                _offsetProvidingParameter = value;
                UpdateOffsetFromProvidingParameter();
                _offsetProvidingParameter.OffsetChanged += OffsetProvidingParameter_OffsetChanged;
            }
        }


        /// <inheritdoc />
        public Unit Unit
        {
            get { return _unit; }
            set
            {
                // Equal units raise no event.
                if (_unit.Equals(value))
                {
                    return;
                }
                _unit = value;
                UnitChanged?.Invoke(this, new UnitChangedEventArgs(_unit));
            }
        }

        /// <inheritdoc />
        public double Factor
        {
            get { return _factor; }
            set
            {
                // Changing Factor leaves the Limiter bounds alone. They stay in scaled units, so
                // the raw clamp range follows the new factor on the next write to Value.
                if (_factor.Equals(value))
                {
                    return;
                }
                _factor = value;
                FactorChanged?.Invoke(this, new FactorChangedEventArgs(_factor));
            }
        }

        /// <inheritdoc />
        public INumericLimiter Limiter
        {
            get { return _limiter; }
            set
            {
                // An equal limiter or null keeps the current one and raises no event.
                if (_limiter.Equals(value))
                {
                    return;
                }

                if (value == null)
                {
                    return;
                }

                _limiter = value;
                LimiterChanged?.Invoke(this, new LimiterChangedEventArgs(_limiter));
            }
        }

        /// <inheritdoc />
        public double Offset
        {
            get { return _offset; }
            set
            {
                // Like Factor, a new offset shifts the raw clamp range only on the next write, and
                // ScaledValue on the next read.
                if (_offset.Equals(value))
                {
                    return;
                }
                _offset = value;
                OffsetChanged?.Invoke(this, new OffsetChangedEventArgs(_offset));
            }
        }

        /// <summary>
        /// Throws InvalidCastException when no variable is assigned, and yields null when the
        /// variable has no item.
        /// </summary>
        public List<SingleValueBase> ValueItems => (Variable ?? throw new InvalidCastException("Expected type of Variable is ISensorVariable")).Item?.ValueItems;

        public override void AssignDevice(Devices.ISensor sensor)
        {
            // The base call comes first so that Variable and its item are available for the range
            // lookup below.
            base.AssignDevice(sensor);

            // Bounds set explicitly or taken from a limiter provider are kept; only a 0..0 limiter
            // is filled from the device description.
            if (Limiter.ValuesHaveBeenSet)
            {
                return;
            }

            double minRange;
            double maxRange;
            // Uses Factor and Offset as they are at this moment, so they must be in place before
            // the device is assigned: a range of 0..1000 with Factor 0.1 gives Limiter 0..100.
            // Without a range the full long range is used, which is why the false return is not
            // checked.
            TryGetScaledRangeFromIodd(out minRange, out maxRange, long.MinValue, long.MaxValue);
            Limiter.Min = minRange;
            Limiter.Max = maxRange;
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            // Unhooks every provider so that providers outliving this parameter stop calling its
            // handlers.
            base.Dispose();

            if (_unitProvidingParameter != null)
            {
                _unitProvidingParameter.UnitChanged -= UnitProvidingParameter_UnitChanged;
            }

            if (_numberFormatProvidingParameter != null)
            {
                _numberFormatProvidingParameter.NumberFormatChanged -= NumberFormatProvidingParameter_NumberFormatChanged;
            }

            if (_factorProvidingParameter != null)
            {
                _factorProvidingParameter.FactorChanged -= FactorProvidingParameter_FactorChanged;
            }

            if (_limiterProvidingParameter != null)
            {
                _limiterProvidingParameter.LimiterChanged -= LimiterProvidingParameter_LimiterChanged;
            }

            if (_offsetProvidingParameter != null)
            {
                _offsetProvidingParameter.OffsetChanged -= OffsetProvidingParameter_OffsetChanged;
            }
        }

        public bool IsStateActive(Enum stateFlag)
        {
            // False when no state matches and no default state exists, or when the state has no
            // flag.
            return ActualDeviceState?.Flag != null &&
                   ActualDeviceState.Flag.Equals(stateFlag);
        }

        public void SetActiveState(Enum stateFlag)
        {
            // Takes the first state carrying the flag. Its raw value is written directly,
            // bypassing the limiter but not the value-item check or the write-on-change rule.
            var suitableStates = _states.Values.FirstOrDefault(deviceState => deviceState.Flag.Equals(stateFlag));
            if (suitableStates == null)
            {
                Logger.Error($"State {stateFlag} could not be set");
                return;
            }
            SetDeviceValue(suitableStates.Value);
        }

        public IEnumerable<Enum> GetAssignedStateFlagsExcept(params Enum[] stateFlags)
        {
            // Lazily filters the registered states, so states added before enumeration are
            // included; DefaultDeviceState is never part of the result.
            return _states.Values.Where(deviceState => !stateFlags.Any(stateFlag => deviceState.Flag.Equals(stateFlag))).Select(deviceState => deviceState.Flag);
        }

        /// <summary>
        /// True when the raw value maps to no state and no default state is set.
        /// </summary>
        public bool IsStateUnknown()
        {
            return ActualDeviceState == null;
        }

        public IEnumerable<DeviceState> EnumDeviceStates()
        {
            // Registered states only; DefaultDeviceState is not included.
            return _states.Select(state => state.Value);
        }

        /// <summary>
        /// True when the parameter has named states (plugin 056 shows a sensitivity with states as
        /// a choice, one without as a number).
        /// </summary>
        public bool HasStates() => _states.Count > 0;

        public void AddState(DeviceState deviceState)
        {
            if (deviceState == null)
            {
                throw new ArgumentNullException(nameof(deviceState));
            }

            // Keyed by raw value, so two states with the same value conflict even when their flags
            // differ.
            if (_states.ContainsKey(deviceState.Value))
            {
                throw new ArgumentException(
                    $"The state {deviceState.Title}:{deviceState.Value}:{deviceState.Color} was already added");
            }

            _states.Add(deviceState.Value, deviceState);
        }

        protected override string GetValueName()
        {
            return "Value";
        }

        protected override void CheckVariableType(ISensorVariable variable)
        {
            // GetDeviceValue and SetDeviceValue handle only these two variable types.
            if (!(variable is ISensorVariable<ulong?>) && !(variable is ISensorVariable<long?>))
            {
                throw new InvalidDeviceModelException("Variable type not supported for LongParameter");
            }
        }

        private void NumberFormatProvidingParameter_NumberFormatChanged(object sender, NumberFormatChangedEventArgs e)
        {
            // Reads the provider's current value instead of the event args, so attaching a
            // provider and its later changes copy the value the same way; the handlers below do
            // likewise.
            UpdateNumberFormatFromProvidingParameter();
        }

        private void UpdateNumberFormatFromProvidingParameter()
        {
            if (_numberFormatProvidingParameter == null)
            {
                return;
            }
            NumberFormat = _numberFormatProvidingParameter.NumberFormat;
        }

        private void UnitProvidingParameter_UnitChanged(object sender, UnitChangedEventArgs e)
        {
            UpdateUnitFromProvidingParameter();
        }

        private void FactorProvidingParameter_FactorChanged(object sender, FactorChangedEventArgs e)
        {
            UpdateFactorFromProvidingParameter();
        }

        private void LimiterProvidingParameter_LimiterChanged(object sender, LimiterChangedEventArgs e)
        {
            UpdateLimiterFromProvidingParameter();
        }

        private void OffsetProvidingParameter_OffsetChanged(object sender, OffsetChangedEventArgs e)
        {
            UpdateOffsetFromProvidingParameter();
        }

        /// <summary>
        /// Range bounds are scaled as Offset + bound * Factor, and the result is used as
        /// scaled limiter bounds. A signed integer range takes precedence over an unsigned one.
        /// </summary>
        private bool TryGetScaledRangeFromIodd(out double minRange, out double maxRange, long minRangeFallBack,
            long maxRangeFallBack)
        {
            var numericalValueItem = Variable?.Item as NumericalItemBase;
            var ranges = numericalValueItem?.Range?.Ranges;

            // Only the first range of each kind is used.
            var integerValueRange = ranges?.OfType<IntegerValueRange>().FirstOrDefault();
            if (integerValueRange != null)
            {
                minRange = Offset + integerValueRange.Min * Factor;
                maxRange = Offset + integerValueRange.Max * Factor;
                return true;
            }

            var uIntValueRange = ranges?.OfType<UIntegerValueRange>().FirstOrDefault();
            if (uIntValueRange != null)
            {
                minRange = Offset + uIntValueRange.Min * Factor;
                maxRange = Offset + uIntValueRange.Max * Factor;
                return true;
            }

            // Reached when the variable's item is not a NumericalItemBase or has neither kind of
            // range.
            minRange = minRangeFallBack;
            maxRange = maxRangeFallBack;
            return false;
        }

        private long GetDeviceValue()
        {
            if (Variable is ISensorVariable<ulong?> ulongVariable)
            {
                // A null variable value reads as 0; the unsigned value is cast to long.
                return (long) ulongVariable.Value.GetValueOrDefault();
            }

            if (Variable is ISensorVariable<long?> longVariable)
            {
                return longVariable.Value.GetValueOrDefault();
            }

            // Reads as 0 when no variable is assigned or it has neither supported type.
            return 0;
        }

        private void UpdateUnitFromProvidingParameter()
        {
            if (_unitProvidingParameter == null)
            {
                return;
            }
            Unit = _unitProvidingParameter.Unit;
        }

        private void UpdateFactorFromProvidingParameter()
        {
            if (_factorProvidingParameter == null)
            {
                return;
            }
            Factor = _factorProvidingParameter.Factor;
        }

        private void UpdateLimiterFromProvidingParameter()
        {
            if (_limiterProvidingParameter == null)
            {
                return;
            }
            Limiter = _limiterProvidingParameter.Limiter;
        }

        private void UpdateOffsetFromProvidingParameter()
        {
            if (_offsetProvidingParameter == null)
            {
                return;
            }
            Offset = _offsetProvidingParameter.Offset;
        }

        private void SetDeviceValue(long value)
        {
            var valueItems = Variable.Item.ValueItems;
            var hasAnyValueItem = valueItems.Any();
            // When the item lists allowed values, the new value must match one of them as text:
            // with items 0, 1 and 2, writing 5 is logged and dropped. An empty list allows any
            // value.
            if (hasAnyValueItem && !valueItems.Any(valueItem => valueItem.EqualsValue(value.ToString())))
            {
                Logger.Error("Value could not be set (out of ValueItems)");
                return;
            }

            if (Variable is ISensorVariable<ulong?> ulongVariable)
            {
                // Raw values are kept as long in this class and cast only for unsigned variables.
                var convertedValue = (ulong) value;
                // Writes to the device only on an actual change, avoiding redundant bus traffic, unless
                // WriteUnchangedValues is set.
                if (WriteUnchangedValues || ulongVariable.Value != convertedValue)
                {
                    ulongVariable.Value = convertedValue;
                    WriteToDevice();
                }
            }
            else if (Variable is ISensorVariable<long?> longVariable)
            {
                if (WriteUnchangedValues || longVariable.Value != value)
                {
                    longVariable.Value = value;
                    WriteToDevice();
                }
            }
        }
    }
}

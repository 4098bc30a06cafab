/*
 * Exposes one float device variable as an editable parameter with scaling, limits, unit and number
 * format. Value reads and writes the raw device float, and a write goes through only when the
 * limiter accepts it and the number has changed. ScaledValue converts in both directions through
 * Offset + raw * Factor. A providing parameter can feed each of unit, factor, offset, limiter and
 * number format: setting one copies its current value and then follows its change events until
 * Dispose. On AssignDevice, a limiter without values gets bounds from the variable's IODD range,
 * scaled with the Factor and Offset in effect at that moment.
 */
using System;
using System.Linq;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using NumberFormat = Ralrarex.Common.Utils.NumberFormat;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float
{
    public class FloatParameter : DeviceParameter<ISensorVariable<float?>>, IFloatParameter
    {
        /// <summary>
        /// Together with _offset starting at 0, this makes ScaledValue equal the raw value until
        /// either one changes.
        /// </summary>
        private double _factor = 1;
        private IFactorProvidingParameter _factorProvidingParameter;
        /// <summary>
        /// Starts as a fresh limiter, whose bounds AssignDevice fills from the IODD unless values
        /// were already set.
        /// </summary>
        private INumericLimiter _limiter = new NumericLimiter();
        private ILimiterProvidingParameter _limiterProvidingParameter;
        private double _offset;
        private IOffsetProvidingParameter _offsetProvidingParameter;
        private Unit _unit = Unit.None;
        private IUnitProvidingParameter _unitProvidingParameter;
        private NumberFormat _numberFormat;
        private INumberFormatProvidingParameter _numberFormatProvidingParameter;

        public FloatParameter(string variableId, int subIndex) : base(variableId, subIndex)
        {
        }

        public FloatParameter(string variableId, int subIndex, ulong cyclicUpdateTimeMs) : base(variableId, subIndex, cyclicUpdateTimeMs)
        {
        }

        /// <summary>
        /// These fire from the property setters only on a real change, including changes pulled in
        /// from a providing parameter.
        /// </summary>
        public event EventHandler<UnitChangedEventArgs> UnitChanged;

        public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged;
        public event EventHandler<FactorChangedEventArgs> FactorChanged;
        public event EventHandler<LimiterChangedEventArgs> LimiterChanged;
        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

        /// <summary>
        /// Raises NumberFormatChanged only when the new format differs according to Equals.
        /// </summary>
        public NumberFormat NumberFormat
        {
            get { return _numberFormat; }
            set
            {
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
                    _numberFormatProvidingParameter.NumberFormatChanged -= NumberFormatProvidingParameter_NumberFormatChanged;
                }

                _numberFormatProvidingParameter = value;
                UpdateNumberFormatFromProvidingParameter();
                _numberFormatProvidingParameter.NumberFormatChanged += NumberFormatProvidingParameter_NumberFormatChanged;
            }
        }

        /// <summary>
        /// Raw, unscaled device value; it reads 0 when there is no variable or the variable holds
        /// no value.
        /// </summary>
        public float Value
        {
            get => GetDeviceValue();
            set
            {
                // The limiter gets Factor and Offset along with the raw value; bounds filled by
                // AssignDevice are in scaled units. A false result drops the write and raises
                // nothing.
                if (!Limiter.Limit(value, Factor, Offset, out var newValue))
                {
                    return;
                }
                SetDeviceValue(newValue);
            }
        }

        public double ScaledValue
        {
            // Example: Factor 0.1, Offset 5 and raw 250 give 5 + 250 * 0.1 = 30, which then passes
            // through RoundRobust(10).
            get => (Offset + (Value.PreciseConvertToDouble()*Factor)).RoundRobust(10);
            set
            {
                // Inverts the scaling: 30 with the same factor and offset gives (30 - 5) / 0.1 =
                // 250, which then goes through Value and its limiter. A result that
                // TryConvertToSingle rejects is dropped.
                if ((((value - Offset) / Factor).RoundRobust(10)).TryConvertToSingle(out var scaledValue))
                {
                    Value = scaledValue;
                }
            }
        }

        /// <summary>
        /// The provider's factor is copied first, so FactorChanged fires at once if it differs.
        /// Once a provider is set, it can only be swapped for another, never removed.
        /// </summary>
        public IFactorProvidingParameter FactorProvidingParameter
        {
            get => _factorProvidingParameter;
            set
            {
                if (value == null || ReferenceEquals(_factorProvidingParameter, value))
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

        /// <summary>
        /// Keeps Unit in step with the provider in the same way; a unit change alone neither
        /// rescales nor rewrites the device value.
        /// </summary>
        public IUnitProvidingParameter UnitProvidingParameter
        {
            get => _unitProvidingParameter;
            set
            {
                if (value == null || ReferenceEquals(_unitProvidingParameter, value))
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

        /// <summary>
        /// Takes over the provider's Limiter as it is; a null limiter from the provider is ignored
        /// by the Limiter setter.
        /// </summary>
        public ILimiterProvidingParameter LimiterProvidingParameter
        {
            get => _limiterProvidingParameter;
            set
            {
                if (value == null || ReferenceEquals(_limiterProvidingParameter, value))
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

        /// <summary>
        /// Mirrors the provider's Offset. A later change shifts ScaledValue but leaves limiter
        /// bounds that AssignDevice already computed unchanged.
        /// </summary>
        public IOffsetProvidingParameter OffsetProvidingParameter
        {
            get => _offsetProvidingParameter;
            set
            {
                if (value == null || ReferenceEquals(_offsetProvidingParameter, value))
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

        public Unit Unit
        {
            get => _unit;
            set
            {
                if (_unit.Equals(value))
                {
                    return;
                }
                _unit = value;
                UnitChanged?.Invoke(this, new UnitChangedEventArgs(_unit));
            }
        }

        /// <summary>
        /// Changing the factor does not touch the raw device value, so ScaledValue shifts instead.
        /// </summary>
        public double Factor
        {
            get => _factor;
            set
            {
                if (_factor.Equals(value))
                {
                    return;
                }
                _factor = value;
                FactorChanged?.Invoke(this, new FactorChangedEventArgs(_factor));
            }
        }

        /// <summary>
        /// Both a null limiter and one that Equals the current limiter are ignored; any other value
        /// raises LimiterChanged.
        /// </summary>
        public INumericLimiter Limiter
        {
            get => _limiter;
            set
            {
                if (_limiter.Equals(value) || value == null)
                {
                    return;
                }
                _limiter = value;
                LimiterChanged?.Invoke(this, new LimiterChangedEventArgs(_limiter));
            }
        }

        public double Offset
        {
            get => _offset;
            set
            {
                if (_offset.Equals(value))
                {
                    return;
                }
                _offset = value;
                OffsetChanged?.Invoke(this, new OffsetChangedEventArgs(_offset));
            }
        }

        /// <summary>
        /// Returns the raw Value boxed. On write, input that TryConvertToSingle rejects is ignored,
        /// and accepted input still passes the limiter.
        /// </summary>
        public override object ValueObject
        {
            get => Value;
            set
            {
                if (value.TryConvertToSingle(out var floatValue))
                {
                    Value = floatValue;
                }
            }
        }

        /// <summary>
        /// A limiter whose values have already been set keeps them. Otherwise Min and Max come from
        /// the IODD range, or from float.MinValue and float.MaxValue when no range is found.
        /// </summary>
        public override void AssignDevice(Devices.ISensor sensor)
        {
            base.AssignDevice(sensor);
            if (Limiter.ValuesHaveBeenSet)
            {
                return;
            }
            // Example: an IODD range of 0 to 100 with Factor 0.5 and Offset -10 gives Min -10 and
            // Max 40.
            TryGetScaledRangeFromIodd(out var minValue, out var maxValue, float.MinValue, float.MaxValue);
            Limiter.Min = minValue;
            Limiter.Max = maxValue;
        }

        /// <summary>
        /// After the base cleanup, detaches from all five providers so they no longer call into
        /// this parameter.
        /// </summary>
        public override void Dispose()
        {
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

        protected override string GetValueName()
        {
            return "Value";
        }

        /// <summary>
        /// Range bounds are scaled as Offset + bound * Factor.
        /// </summary>
        private bool TryGetScaledRangeFromIodd(out double minRange, out double maxRange, float minRangeFallBack,
            float maxRangeFallBack)
        {
            // Uses only the first FloatValueRange among the item's ranges; any other item type, or
            // a missing range, falls back.
            if (Variable?.Item is NumericalItemBase numericalItem &&
                numericalItem.Range?.Ranges?.OfType<FloatValueRange>().FirstOrDefault() is FloatValueRange floatValueRange)
            {
                minRange = Offset + floatValueRange.Min * Factor;
                maxRange = Offset + floatValueRange.Max * Factor;
                return true;
            }
            minRange = minRangeFallBack;
            maxRange = maxRangeFallBack;
            return false;
        }

        /// <summary>
        /// Ignores the event payload and re-reads the provider's current value; the other provider
        /// handlers below do the same.
        /// </summary>
        private void NumberFormatProvidingParameter_NumberFormatChanged(object sender, NumberFormatChangedEventArgs e)
        {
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
        /// Each of these update helpers does nothing without a provider; otherwise it assigns
        /// through the public setter, so the usual change check and event apply.
        /// </summary>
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

        private float GetDeviceValue()
        {
            return Variable?.Value ?? 0.0f;
        }

        /// <summary>
        /// Writes to the device only when there is a variable and the value differs. A variable
        /// with no value yet counts as different, because Nullable Equals returns false against a
        /// value.
        /// </summary>
        private void SetDeviceValue(float value)
        {
            if (Variable == null)
            {
                return;
            }
            if (!Variable.Value.Equals(value))
            {
                Variable.Value = value;
                WriteToDevice();
            }
        }
    }
}

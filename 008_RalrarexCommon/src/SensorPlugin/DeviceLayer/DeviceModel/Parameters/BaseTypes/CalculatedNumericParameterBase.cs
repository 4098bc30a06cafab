/*
 * Derives a numeric parameter's scaled value, unit, factor, offset, number format and limiter from
 * other device parameters rather than from one device variable. Unit, factor, number format and
 * limiter each resolve in the order Calc function, then providing parameter, then stored field;
 * offset has no Calc function and starts at the provider. While a provider is assigned, its change
 * events are re-raised from this instance, and OnValueChanged re-raises the events of every
 * Calc-driven property when the sources change. Dispose detaches all providers.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes
{
    /// <summary>
    /// Calculated parameter with a numeric value. Each Calc function, when set, supplies its
    /// property from the sources; otherwise a providing parameter, when set, supplies it; otherwise
    /// the value set by the builder stands. Writes of the scaled value are kept within the limiter
    /// and handed to WriteScaledValueAction.
    /// </summary>
    public abstract class CalculatedNumericParameterBase : CalculatedParameterBase, INumericParameter
    {
        #region Members

        /// <summary>
        /// These fields are the last fallback, used only when neither a Calc function nor a
        /// providing parameter supplies the property; the property setters write them.
        /// </summary>
        private Unit _unit = Unit.None;
        /// <summary>
        /// A factor of 1 leaves values unscaled until a builder, provider or Calc function says
        /// otherwise.
        /// </summary>
        private double _factor = 1;
        private double _offset;
        private NumberFormat _numberFormat;
        private INumericLimiter _limiter = new NumericLimiter();
        private IUnitProvidingParameter _unitProvidingParameter;
        private IFactorProvidingParameter _factorProvidingParameter;
        private ILimiterProvidingParameter _limiterProvidingParameter;
        private IOffsetProvidingParameter _offsetProvidingParameter;
        private INumberFormatProvidingParameter _numberFormatProvidingParameter;

        #endregion

        #region Events

        public event EventHandler<UnitChangedEventArgs> UnitChanged;

        public event EventHandler<FactorChangedEventArgs> FactorChanged;

        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

        public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged;

        public event EventHandler<LimiterChangedEventArgs> LimiterChanged;

        #endregion

        #region Calculation functions

        /// <summary>
        /// Without this function ScaledValue reads as NaN.
        /// </summary>
        public Func<ICollection<IDeviceParameter>, double> CalcScaledValueFunc { get; set; }

        /// <summary>
        /// Receives the value after limiting; without it writes to ScaledValue are dropped and
        /// dependents are not updated.
        /// </summary>
        public Action<ICollection<IDeviceParameter>, double> WriteScaledValueAction { get; set; }

        public Func<ICollection<IDeviceParameter>, INumericLimiter> CalcLimiterFunc { get; set; }

        public Func<ICollection<IDeviceParameter>, Unit> CalcUnitFunc { get; set; }

        public Func<ICollection<IDeviceParameter>, double> CalcFactorFunc { get; set; }

        public Func<ICollection<IDeviceParameter>, NumberFormat> CalcNumberFormatFunc { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// NaN while no calculation function is set.
        /// </summary>
        public double ScaledValue
        {
            get => CalcScaledValueFunc?.Invoke(Sources) ?? double.NaN;
            set
            {
                if (WriteScaledValueAction == null)
                {
                    return;
                }

                // The limiter holds scaled bounds; while no limit is set, the value is not bounded.
                var limitedValue = Limiter.ValuesHaveBeenSet ? Math.Max(Limiter.Min, Math.Min(Limiter.Max, value)) : value;
                // Example: with limits 0 and 100, a write of 150 reaches the action as 100 and -5
                // as 0; with no limits set, 150 passes unchanged. Dependents update only after the
                // action has run.
                WriteScaledValueAction(Sources, limitedValue);
                UpdateDependentParameters();
            }
        }

        public Unit Unit
        {
            // Example: with CalcUnitFunc null and a unit provider assigned, the provider's unit is
            // returned and a unit stored through the setter stays hidden until the provider is
            // removed.
            get => CalcUnitFunc?.Invoke(Sources) ?? _unitProvidingParameter?.Unit ?? _unit;
            set
            {
                // The comparison is against the stored field, not the effective unit, so a set
                // while a Calc function or provider decides still stores the value and raises
                // UnitChanged carrying the effective unit, which may be the same as before.
                if (_unit.Equals(value))
                {
                    return;
                }
                _unit = value;
                UnitChanged?.Invoke(this, new UnitChangedEventArgs(Unit));
            }
        }

        public double Factor
        {
            // Same precedence as Unit: CalcFactorFunc, then the factor provider, then the stored
            // factor.
            get => CalcFactorFunc?.Invoke(Sources) ?? _factorProvidingParameter?.Factor ?? _factor;
            set
            {
                if (_factor.Equals(value))
                {
                    return;
                }
                _factor = value;
                FactorChanged?.Invoke(this, new FactorChangedEventArgs(Factor));
            }
        }

        public double Offset
        {
            // Only a provider can override the stored offset, and OnValueChanged never raises
            // OffsetChanged.
            get => _offsetProvidingParameter?.Offset ?? _offset;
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

        public NumberFormat NumberFormat
        {
            get => CalcNumberFormatFunc?.Invoke(Sources) ?? _numberFormatProvidingParameter?.NumberFormat ?? _numberFormat;
            set
            {
                if (_numberFormat.Equals(value))
                {
                    return;
                }
                _numberFormat = value;
                NumberFormatChanged?.Invoke(this, new NumberFormatChangedEventArgs(NumberFormat));
            }
        }

        public INumericLimiter Limiter
        {
            // The chain ends at _limiter, which starts non-null and whose setter rejects null, so
            // the effective limiter is never null and ScaledValue can read it without a check.
            get => CalcLimiterFunc?.Invoke(Sources) ?? _limiterProvidingParameter?.Limiter ?? _limiter;
            set
            {
                // A null assignment keeps the current limiter; assigning the same instance raises
                // no event.
                if (value == null || ReferenceEquals(_limiter, value))
                {
                    return;
                }
                _limiter = value;
                LimiterChanged?.Invoke(this, new LimiterChangedEventArgs(Limiter));
            }
        }


        public IUnitProvidingParameter UnitProvidingParameter
        {
            get => _unitProvidingParameter;
            set
            {
                // The handler is removed from the previous provider before the field is replaced,
                // so a swapped-out provider no longer drives UnitChanged here, and reassigning the
                // same provider leaves exactly one subscription.
                if (_unitProvidingParameter != null)
                {
                    _unitProvidingParameter.UnitChanged -= UnitProvidingParameter_UnitChanged;
                }

                // Swapping or clearing the provider raises no UnitChanged by itself, even when the
                // unit returned by Unit changes.
                _unitProvidingParameter = value;
                if (_unitProvidingParameter != null)
                {
                    _unitProvidingParameter.UnitChanged += UnitProvidingParameter_UnitChanged;
                }
            }
        }

        public IFactorProvidingParameter FactorProvidingParameter
        {
            get => _factorProvidingParameter;
            set
            {
                // Same detach-then-attach order as UnitProvidingParameter.
                if (_factorProvidingParameter != null)
                {
                    _factorProvidingParameter.FactorChanged -= FactorProvidingParameter_FactorChanged;
                }

                _factorProvidingParameter = value;
                if (_factorProvidingParameter != null)
                {
                    _factorProvidingParameter.FactorChanged += FactorProvidingParameter_FactorChanged;
                }
            }
        }

        public ILimiterProvidingParameter LimiterProvidingParameter
        {
            get => _limiterProvidingParameter;
            set
            {
                if (_limiterProvidingParameter != null)
                {
                    _limiterProvidingParameter.LimiterChanged -= LimiterProvidingParameter_LimiterChanged;
                }

                _limiterProvidingParameter = value;
                if (_limiterProvidingParameter != null)
                {
                    _limiterProvidingParameter.LimiterChanged += LimiterProvidingParameter_LimiterChanged;
                }
            }
        }

        public IOffsetProvidingParameter OffsetProvidingParameter
        {
            get => _offsetProvidingParameter;
            set
            {
                if (_offsetProvidingParameter != null)
                {
                    _offsetProvidingParameter.OffsetChanged -= OffsetProvidingParameter_OffsetChanged;
                }

                _offsetProvidingParameter = value;
                if (_offsetProvidingParameter != null)
                {
                    _offsetProvidingParameter.OffsetChanged += OffsetProvidingParameter_OffsetChanged;
                }
            }
        }

        public INumberFormatProvidingParameter NumberFormatProvidingParameter
        {
            get => _numberFormatProvidingParameter;
            set
            {
                if (_numberFormatProvidingParameter != null)
                {
                    _numberFormatProvidingParameter.NumberFormatChanged -= NumberFormatProvidingParameter_NumberFormatChanged;
                }

                _numberFormatProvidingParameter = value;
                if (_numberFormatProvidingParameter != null)
                {
                    _numberFormatProvidingParameter.NumberFormatChanged += NumberFormatProvidingParameter_NumberFormatChanged;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Setting each provider to null through its property detaches this instance's handler from
        /// that provider.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            UnitProvidingParameter = null;
            FactorProvidingParameter = null;
            LimiterProvidingParameter = null;
            OffsetProvidingParameter = null;
            NumberFormatProvidingParameter = null;
        }

        /// <summary>
        /// A source change may change every calculated property, so their events are raised with
        /// the value.
        /// </summary>
        protected override void OnValueChanged()
        {
            base.OnValueChanged();
            // Events are raised only for properties with a Calc function, since only those follow
            // the sources; provider- and field-backed properties announce their own changes.
            if (CalcUnitFunc != null)
            {
                UnitChanged?.Invoke(this, new UnitChangedEventArgs(Unit));
            }

            if (CalcFactorFunc != null)
            {
                FactorChanged?.Invoke(this, new FactorChangedEventArgs(Factor));
            }

            if (CalcNumberFormatFunc != null)
            {
                NumberFormatChanged?.Invoke(this, new NumberFormatChangedEventArgs(NumberFormat));
            }

            if (CalcLimiterFunc != null)
            {
                LimiterChanged?.Invoke(this, new LimiterChangedEventArgs(Limiter));
            }
        }

        /// <summary>
        /// The provider's value in the event args is ignored; the event is re-raised with this
        /// instance as sender and the effective unit, which is the Calc function's result whenever
        /// one is set.
        /// </summary>
        private void UnitProvidingParameter_UnitChanged(object sender, UnitChangedEventArgs e)
        {
            UnitChanged?.Invoke(this, new UnitChangedEventArgs(Unit));
        }

        private void FactorProvidingParameter_FactorChanged(object sender, FactorChangedEventArgs e)
        {
            FactorChanged?.Invoke(this, new FactorChangedEventArgs(Factor));
        }

        private void LimiterProvidingParameter_LimiterChanged(object sender, LimiterChangedEventArgs e)
        {
            LimiterChanged?.Invoke(this, new LimiterChangedEventArgs(Limiter));
        }

        private void OffsetProvidingParameter_OffsetChanged(object sender, OffsetChangedEventArgs e)
        {
            // For offset the provider always decides the effective value, as there is no Calc
            // function above it.
            OffsetChanged?.Invoke(this, new OffsetChangedEventArgs(Offset));
        }

        private void NumberFormatProvidingParameter_NumberFormatChanged(object sender, NumberFormatChangedEventArgs e)
        {
            NumberFormatChanged?.Invoke(this, new NumberFormatChangedEventArgs(NumberFormat));
        }

        #endregion
    }
}

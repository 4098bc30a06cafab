/*
 * Tracks the lowest and highest values it receives and turns them into rounded lower and upper
 * bounds, optionally kept between MinLowerBound and MaxUpperBound. A new value that widens the
 * observed range recomputes both bounds, and the rounding precision is set by
 * OrderOfMagnitudeOffset. Each recompute raises a change notification for Bounds. Suspend stops
 * both value tracking and recomputation, and Resume only lifts the flag without recomputing.
 * UpdateBounds(double) takes a lock; the property setters and Reset do not.
 */
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using System;
using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.RangeCalculators
{
    public interface IAutoRangeCalculator : INotifyPropertyChanged
    {
        int OrderOfMagnitudeOffset { get; set; }
        double? MinLowerBound { get; set; }
        double? MaxUpperBound { get; set; }
        double? LowerBound { get; }
        double? UpperBound { get; }
        (double? Low, double? High) Bounds { get; }

        void UpdateBounds(double value);

        void Suspend();

        void Resume();

        void Reset(double? initialLowerBound = null, double? initialUpperBound = null);
    }

    public class AutoRangeCalculator : PropertyChangedBase, IAutoRangeCalculator
    {
        /// <summary>
        /// Values with a magnitude below this are rounded to whole multiples of it rather than
        /// scaled by magnitude.
        /// </summary>
        private const double Epsilon = 1e-14;
        private double? _highestValue;
        private readonly object _lock = new object();
        private double? _lowerBound;
        private double? _lowestValue;
        private double? _maxUpperBound;
        private double? _minLowerBound;
        private int _orderOfMagnitudeOffset;
        private bool _suspended;
        private double? _upperBound;

        /// <summary>
        /// Initial bounds become both the observed extremes and the published bounds, unrounded
        /// until the first recompute.
        /// </summary>
        public AutoRangeCalculator(int orderOfMagnitudeOffset, double? initialLowerBound = null, double? initialUpperBound = null)
        {
            _orderOfMagnitudeOffset = orderOfMagnitudeOffset;
            _lowestValue = initialLowerBound;
            _lowerBound = initialLowerBound;
            _highestValue = initialUpperBound;
            _upperBound = initialUpperBound;
        }

        public int OrderOfMagnitudeOffset
        {
            get => _orderOfMagnitudeOffset;
            set
            {
                if (Set(ref _orderOfMagnitudeOffset, value))
                {
                    UpdateBounds();
                }
            }
        }

        public double? MinLowerBound
        {
            get => _minLowerBound;
            set
            {
                if (value == _minLowerBound)
                {
                    return;
                }
                // A minimum above the current maximum is ignored without any error; MaxUpperBound
                // keeps the mirror rule.
                if (value.HasValue && _maxUpperBound.HasValue && value.Value > _maxUpperBound.Value)
                {
                    return;
                }

                _minLowerBound = value;
                // Stored extremes are clamped first, so the recompute only sees values inside the
                // new limits.
                AdjustStoredValuesIfOutOfMinMaxBounds();
                UpdateBounds();
            }
        }

        public double? MaxUpperBound
        {
            get => _maxUpperBound;
            set
            {
                if (value == _maxUpperBound)
                {
                    return;
                }
                if (value.HasValue && _minLowerBound.HasValue && value.Value < _minLowerBound.Value)
                {
                    return;
                }

                _maxUpperBound = value;
                AdjustStoredValuesIfOutOfMinMaxBounds();
                UpdateBounds();
            }
        }

        public double? LowerBound
        {
            get => _lowerBound;
            private set => Set(ref _lowerBound, value);
        }

        public double? UpperBound
        {
            get => _upperBound;
            private set => Set(ref _upperBound, value);
        }
        
        public (double? Low, double? High) Bounds => (LowerBound, UpperBound);

        public void UpdateBounds(double value)
        {
            if (_suspended)
            {
                return;
            }
            lock (_lock)
            {
                // Comparisons against an unset limit are false, so unset limits accept any value;
                // values outside a set limit are dropped, not clamped.
                if (ValueOutsideMinMaxBounds(value))
                {
                    return;
                }

                var anyChanges = false;
                // The first value sets both extremes, e.g. a first value of 7 makes both low and
                // high 7.
                if (!_lowestValue.HasValue || _lowestValue > value)
                {
                    _lowestValue = value;
                    anyChanges = true;
                }
                if (!_highestValue.HasValue || _highestValue < value)
                {
                    _highestValue = value;
                    anyChanges = true;
                }

                if (anyChanges)
                {
                    UpdateBounds();
                }
            }
        }

        public void Suspend()
        {
            _suspended = true;
        }

        public void Resume()
        {
            _suspended = false;
        }

        /// <summary>
        /// While suspended, the bounds stay at the given initial values because UpdateBounds
        /// returns early.
        /// </summary>
        public void Reset(double? initialLowerBound = null, double? initialUpperBound = null)
        {
            _lowestValue = initialLowerBound;
            _lowerBound = initialLowerBound;
            _highestValue = initialUpperBound;
            _upperBound = initialUpperBound;
            UpdateBounds();
        }

        private void AdjustStoredValuesIfOutOfMinMaxBounds()
        {
            if (!_lowestValue.HasValue || !_highestValue.HasValue)
            {
                return;
            }
            // When the observed range lies wholly outside the limits, both extremes are cleared
            // and the bounds fall back to the limits.
            if (_minLowerBound > _highestValue || _maxUpperBound < _lowestValue)
            {
                _lowestValue = null;
                _highestValue = null;
                return;
            }
            if (_minLowerBound > _lowestValue)
            {
                _lowestValue = _minLowerBound;
            }
            else if (_maxUpperBound < _highestValue)
            {
                _highestValue = _maxUpperBound;
            }
        }

        private bool ValueOutsideMinMaxBounds(double value)
        {
            return value > _maxUpperBound ||
                   value < _minLowerBound;
        }

        private void UpdateUpperBound()
        {
            if (_highestValue.HasValue)
            {
                var roundedValue = _highestValue.Value;
                var calculatedBound = CalculateBound(roundedValue, NumericRangeBoundEnum.UpperBound);
                if (_maxUpperBound.HasValue && calculatedBound > _maxUpperBound)
                {
                    calculatedBound = _maxUpperBound.Value;
                }
                UpperBound = calculatedBound;
            }
            else
            {
                // With no observed values the published bound is the limit itself, which may be
                // null.
                UpperBound = _maxUpperBound;
            }
        }

        private void UpdateLowerBound()
        {
            if (_lowestValue.HasValue)
            {
                var roundedValue = _lowestValue.Value;
                var calculatedBound = CalculateBound(roundedValue, NumericRangeBoundEnum.LowerBound);
                if (_minLowerBound.HasValue && calculatedBound < _minLowerBound)
                {
                    calculatedBound = _minLowerBound.Value;
                }
                LowerBound = calculatedBound;
            }
            else
            {
                LowerBound = _minLowerBound;
            }
        }

        private double CalculateBound(double value, NumericRangeBoundEnum bound)
        {
            // Infinite or NaN input gives NaN, and since comparisons with NaN are false, the
            // clamping that follows leaves it unchanged.
            if (double.IsInfinity(value))
            {
                return double.NaN;
            }
            if (double.IsNaN(value))
            {
                return double.NaN;
            }
            Func<double, double> roundingFuntion;
            switch (bound)
            {
                case NumericRangeBoundEnum.LowerBound:
                    roundingFuntion = Math.Floor;
                    break;
                case NumericRangeBoundEnum.UpperBound:
                    roundingFuntion = Math.Ceiling;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(bound), bound, "Unknown value for " + nameof(NumericRangeBoundEnum));
            }

            var absValue = Math.Abs(value);
            if (absValue < Epsilon)
            {
                // For example 5e-15 gives 1e-14 as an upper bound and 0 as a lower bound, while
                // -5e-15 gives -1e-14 as a lower bound.
                return roundingFuntion(value) * Epsilon;
            }

            var magnitude = absValue.GetOrderOfMagnitude();
            // If GetOrderOfMagnitude returns 3 for 1234 and the offset is 1, the step is 10^2, so
            // the upper bound is ceil(12.34)*100 = 1300 and the lower bound is 1200.
            var scaledValue = value / Math.Pow(10, magnitude - OrderOfMagnitudeOffset);
            return roundingFuntion(scaledValue) * Math.Pow(10, magnitude - OrderOfMagnitudeOffset);
        }

        private void UpdateBounds()
        {
            if (_suspended)
            {
                return;
            }
            UpdateLowerBound();
            UpdateUpperBound();
            // Bounds is computed from both properties, so it is notified explicitly after both
            // have been set.
            NotifyOfPropertyChange(nameof(Bounds));
        }

        private enum NumericRangeBoundEnum
        {
            LowerBound,
            UpperBound,
        }
    }
}

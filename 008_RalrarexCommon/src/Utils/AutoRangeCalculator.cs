using System;
using Caliburn.Micro;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Fits a gauge's range around the lowest and highest values seen, rounded outward, and kept
    /// within MinLowerBound and MaxUpperBound. The function given tells, for a value, how many
    /// digits below its leading digit the bound keeps: with 1, 347 gives the bounds 340 and 350.
    /// </summary>
    public class AutoRangeCalculator : PropertyChangedBase, IAutoRangeCalculator
    {
        private readonly Func<double, int> _orderOfMagnitudeOffset;
        private readonly object _lock = new object();
        private double? _lowestValue;
        private double? _highestValue;
        private double? _minLowerBound;
        private double? _maxUpperBound;
        private bool _suspended;

        public AutoRangeCalculator(Func<double, int> orderOfMagnitudeOffset, double? initialLowerBound = null, double? initialUpperBound = null)
        {
            _orderOfMagnitudeOffset = orderOfMagnitudeOffset;
            Reset(initialLowerBound, initialUpperBound);
        }

        public double? MinLowerBound
        {
            get => _minLowerBound;
            set
            {
                _minLowerBound = value;
                UpdateBounds();
            }
        }

        public double? MaxUpperBound
        {
            get => _maxUpperBound;
            set
            {
                _maxUpperBound = value;
                UpdateBounds();
            }
        }

        public double? LowerBound { get; private set; }

        public double? UpperBound { get; private set; }

        public (double?, double?) Bounds => (LowerBound, UpperBound);

        public void UpdateBounds(double value)
        {
            if (_suspended || double.IsNaN(value) || value < _minLowerBound || value > _maxUpperBound)
            {
                return;
            }

            lock (_lock)
            {
                if (_lowestValue <= value && _highestValue >= value)
                {
                    return;
                }

                _lowestValue = Math.Min(value, _lowestValue ?? value);
                _highestValue = Math.Max(value, _highestValue ?? value);
                UpdateBounds();
            }
        }

        public void Reset(double? initialLowerBound = default, double? initialUpperBound = default)
        {
            _lowestValue = initialLowerBound;
            _highestValue = initialUpperBound;
            UpdateBounds();
        }

        public void Suspend()
        {
            _suspended = true;
        }

        public void Resume()
        {
            _suspended = false;
        }

        private void UpdateBounds()
        {
            if (_suspended)
            {
                return;
            }

            LowerBound = Clamp(_lowestValue.HasValue ? Round(_lowestValue.Value, Math.Floor) : _minLowerBound);
            UpperBound = Clamp(_highestValue.HasValue ? Round(_highestValue.Value, Math.Ceiling) : _maxUpperBound);
            NotifyOfPropertyChange(nameof(Bounds));
        }

        private double? Clamp(double? bound)
        {
            return bound < _minLowerBound ? _minLowerBound : bound > _maxUpperBound ? _maxUpperBound : bound;
        }

        private double Round(double value, Func<double, double> rounding)
        {
            if (value == 0 || double.IsInfinity(value))
            {
                return value;
            }

            var step = Math.Pow(10, value.GetOrderOfMagnitude() - _orderOfMagnitudeOffset(value));
            return rounding(value / step) * step;
        }
    }
}

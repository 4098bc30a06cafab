/*
 * Builds a two-level step line across an x range: UpdatePoints samples the range in 1000 steps and
 * flips y between LineWidthOffset and 0.99 each time sampling passes the next of the sorted
 * bit-shift x values. Each setter multiplies its input by the scaling factor, then rebuilds the
 * whole list and raises DataChanged. Inversion swaps the two levels for every point.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines
{
    public class BinaryStationaryDataSource : IStationaryDataSource
    {
        private const double LineWidthOffset = 0.01;

        private readonly double _scalingFactor;
        private readonly List<Point> _points = new();

        private bool _isInverted;
        private double _xRangeMax;
        private double _xRangeMin;
        private List<double> _bitShiftValue = new();

        /// <summary>
        /// The constructor builds no points, so DataChanged first fires after a setter or an
        /// inversion call.
        /// </summary>
        public BinaryStationaryDataSource(double xRangeMin, double xRangeMax, double scalingFactor = 1.0)
        {
            _scalingFactor = scalingFactor;
            _xRangeMin = xRangeMin * _scalingFactor;
            _xRangeMax = xRangeMax * _scalingFactor;
        }

        public event DataAddedHandler DataChanged;
        public void Dispose()
        {
            _points.Clear();
            _bitShiftValue.Clear();
        }

        public void StartRefreshTrigger()
        {
        }

        public void StopRefreshTrigger()
        {
        }

        public void UpdateXRangeMin(double xRangeMin)
        {
            _xRangeMin = xRangeMin * _scalingFactor;
            UpdatePoints();
        }

        public void UpdateXRangeMax(double xRangeMax)
        {
            _xRangeMax = xRangeMax * _scalingFactor;
            UpdatePoints();
        }

        public void SetBitShiftValues(IEnumerable<double> bitShiftValues)
        {
            _bitShiftValue = bitShiftValues.ToList();
            for (var i = 0; i < _bitShiftValue.Count; i++) 
                _bitShiftValue[i] *= _scalingFactor;
            
            // Sorting lets UpdatePoints walk the shifts with one forward counter; input 3, 1 with
            // factor 2 becomes 2, 6.
            _bitShiftValue.Sort();


            UpdatePoints();
        }

        public void ClearBitShiftValues()
        {
            _bitShiftValue.Clear();
            UpdatePoints();
        }

        public void InvertPoints()
        {
            // Calls made in the state already set return early, without rebuilding or raising
            // DataChanged.
            if (_isInverted)
            {
                return;
            }

            _isInverted = true;
            UpdatePoints();
        }

        public void ReInvertPoints()
        {
            if (!_isInverted)
            {
                return;
            }

            _isInverted = false;
            UpdatePoints();
        }

        private void UpdatePoints()
        {
            _points.Clear();

            var minMaxInterval = _xRangeMax - _xRangeMin;
            // A range of 0 or less gives no points, because the loop condition fails at once.
            var step = minMaxInterval / 1000;

            var bitShiftCounter = 0;
            var alternatingYValue = LineWidthOffset;
            var actualBitShiftIsNotTreatedYet = true;

            for (var actualX = 0.0; actualX < minMaxInterval; actualX += step)
            {
                var actualPointX = _xRangeMin + actualX;
                var actualPointY = _isInverted ? Invert(alternatingYValue) : alternatingYValue;
                _points.Add(new Point(actualPointX, actualPointY));

                if (!_bitShiftValue.Any())
                {
                    continue;
                }

                // Only the shift at bitShiftCounter is checked, so at most one flip happens per
                // sample. Example: range 0 to 10 with a shift at 2.5; the first sample past 2.5
                // (about 2.51) is added at the low level, then a second point at the same x at
                // 0.99 draws the vertical edge.
                var hasReachedBitShift = actualPointX > _bitShiftValue[bitShiftCounter];
                if (hasReachedBitShift && actualBitShiftIsNotTreatedYet)
                {
                    TreatActualBitShiftIfAvailable(actualPointX, ref alternatingYValue, ref actualBitShiftIsNotTreatedYet);
                }

                // The counter stops at the last shift, and that shift's flag stays false once
                // treated, so the line keeps the final level to the end.
                var hasRemainingBitShifts = bitShiftCounter < _bitShiftValue.Count - 1;
                if (hasReachedBitShift && hasRemainingBitShifts)
                {
                    bitShiftCounter++;
                    actualBitShiftIsNotTreatedYet = true;
                }
            }

            // Subscribers receive the internal list itself, which the next UpdatePoints clears and
            // refills.
            DataChanged?.Invoke(this, _points);
        }

        private void TreatActualBitShiftIfAvailable(double actualX, ref double alternatingYValue, ref bool actualBitShiftIsNotTreatedYet)
        {
            alternatingYValue = alternatingYValue.EqualsToOneThousandth(LineWidthOffset) ? 0.99 : LineWidthOffset;
            var actualPointY = _isInverted ? Invert(alternatingYValue) : alternatingYValue;
            _points.Add(new Point(actualX, actualPointY));
            actualBitShiftIsNotTreatedYet = false;
        }

        private static double Invert(double actualY)
        {
            // Maps LineWidthOffset to 0.99 and any other value to LineWidthOffset.
            return actualY.EqualsToOneThousandth(LineWidthOffset) ? 0.99 : LineWidthOffset;
        }
    }
}

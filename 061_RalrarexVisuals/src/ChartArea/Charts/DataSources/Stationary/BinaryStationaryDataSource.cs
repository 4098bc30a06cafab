/*
 * Builds a square-wave polyline for a chart. Across the x range it samples the line at a level
 * near the bottom or top of the unit band, and it flips the level at each bit-shift x value. At
 * each flip it adds a second point at the same x, so the change draws as a vertical step. Range
 * bounds and bit-shift values are multiplied by the scaling factor on entry, so all stored x
 * values share one unit. Each setter rebuilds the whole point list and raises DataChanged with it.
 * The refresh-trigger methods do nothing, so no data is sent until a setter is called.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary
{
    public class BinaryStationaryDataSource : IStationaryDataSource, IHaveStartAndStoppableRefreshTrigger
    {
        /// <summary>
        /// Low level of the wave; the high level is 0.99, which keeps the line just inside 0..1.
        /// </summary>
        private const double LineWidthOffset = 0.01;
        private readonly List<Point> _points = new List<Point>();
        private readonly double _scalingFactor;
        /// <summary>
        /// Kept sorted ascending after scaling, because UpdatePoints walks it with a single
        /// forward-moving index.
        /// </summary>
        private List<double> _bitShiftValue = new List<double>();
        private bool _isInverted;
        private double _xRangeMax;
        private double _xRangeMin;

        public BinaryStationaryDataSource(double xRangeMin, double xRangeMax, double scalingFactor = 1)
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
            for (var index = 0; index < _bitShiftValue.Count; index++)
            {
                _bitShiftValue[index] *= _scalingFactor;
            }
            // Needed because UpdatePoints only moves forward through the list and would miss a
            // smaller value placed later.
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
            if (_isInverted)
                return;

            _isInverted = true;
            UpdatePoints();
        }

        public void ReInvertPoints()
        {
            if (!_isInverted)
                return;

            _isInverted = false;
            UpdatePoints();
        }

        private void UpdatePoints()
        {
            _points.Clear();

            // Example: range 0..10 gives totalRange 10 and sampleRate 0.01, so about 1000 points,
            // plus one extra point per handled shift.
            double totalRange = _xRangeMax - _xRangeMin;
            const int numberOfSamples = 1000;
            double sampleRate = totalRange / numberOfSamples;

            var currentBitShiftIndex = 0;
            var lastY = LineWidthOffset;
            var actualBitShiftIsNotTreatedYet = true;

            // If the bounds are equal or reversed, totalRange is not positive, no points are made
            // and an empty list is still sent.
            for (double x = 0; x < totalRange; x += sampleRate)
            {
                double actualX = _xRangeMin + x;
                // lastY is always kept uninverted; inversion is applied only to the stored point.
                double actualY = _isInverted ? Invert(lastY) : lastY;
                _points.Add(new Point(actualX, actualY));

                if (_bitShiftValue.Any())
                {
                    // Example with a single shift at 2.5: the first sample past 2.5 is added at
                    // the old level, then TreatActualBitShiftIfAvailable adds a point at the same
                    // x with the other level.
                    bool actualBitShiftIsPast = actualX > _bitShiftValue[currentBitShiftIndex];
                    if (actualBitShiftIsPast && actualBitShiftIsNotTreatedYet)
                    {
                        TreatActualBitShiftIfAvailable(actualX, ref lastY, ref actualBitShiftIsNotTreatedYet);
                    }

                    // At the last shift the index stays put and the flag remains false, so no
                    // further flips happen. Two shifts that fall between the same pair of samples
                    // are handled on consecutive samples, one per sample.
                    bool allBitShiftsAreNotYetChecked = currentBitShiftIndex < _bitShiftValue.Count - 1;
                    if (actualBitShiftIsPast && allBitShiftsAreNotYetChecked)
                    {
                        ++currentBitShiftIndex;
                        actualBitShiftIsNotTreatedYet = true;
                    }
                }
            }
            DataChanged?.Invoke(this, _points);
        }

        private void TreatActualBitShiftIfAvailable(double actualX, ref double alternatingYValue,
                                                    ref bool actualBitShiftIsNotTreatedYet)
        {
            // Toggles the level: a value matching 0.01 becomes 0.99, and anything else becomes
            // 0.01.
            alternatingYValue = alternatingYValue.EqualsToOneThousandth(LineWidthOffset) ? 0.99 : LineWidthOffset;
            double actualY = _isInverted ? Invert(alternatingYValue) : alternatingYValue;
            _points.Add(new Point(actualX, actualY));

            actualBitShiftIsNotTreatedYet = false;
        }

        private static double Invert(double actualY)
        {
            // Maps the low level to the high one, and any other value to the low one.
            return actualY.EqualsToOneThousandth(LineWidthOffset) ? 0.99 : LineWidthOffset;
        }
    }
}

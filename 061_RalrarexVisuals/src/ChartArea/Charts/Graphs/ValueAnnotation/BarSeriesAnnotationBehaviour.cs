/*
 * Shows a value annotation for the histogram bar under the mouse pointer. The owner supplies the
 * bar series through a callback and sets the bin count, bin edges and unit through setters. These
 * can arrive in any order because each pointer update reads their current values. The pointer's X
 * value is rounded to a bar location and checked against the bins and the series, then the
 * annotation is either filled in or hidden on the UI thread.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using ElvaRo.WPF.Charting;
    using ElvaRo.WPF.Charting.SeriesXY;

    using Axes;

    using Ralrarex.Common.Utils;

    /// <summary>
    /// Tooltip for the bars of a histogram: shows the value of the bar under the pointer together
    /// with its bin, from one bin interval value to the next in the X axis unit. The bars sit at
    /// the locations 0 to number of bins - 1.
    /// </summary>
    public class BarSeriesAnnotationBehaviour : ValueAnnotationBehaviourBase, IBarSeriesValueAnnotationBehaviour
    {
        private readonly PrimaryAxisY _axisY;
        /// <summary>
        /// Returns null until SetBarSeries is called, so early pointer updates hide the annotation
        /// instead of failing.
        /// </summary>
        private Func<BarSeries> _getBarSeries = () => null;
        private double[] _binIntervalValues = Array.Empty<double>();
        private int _numberOfBins;
        private Unit _unit;

        public BarSeriesAnnotationBehaviour(LanneRen lc, ChartConfigurator chartConfigurator, PrimaryAxisX axisX, PrimaryAxisY axisY)
            : base(lc, chartConfigurator, axisX, axisY)
        {
            _axisY = axisY;
        }

        public void SetBarSeries(Func<BarSeries> getBarSeries)
        {
            // A null callback is replaced by one that returns null, so _getBarSeries can always be
            // invoked.
            _getBarSeries = getBarSeries ?? (() => null);
        }

        public void SetNumberOfBins(int numberOfBins)
        {
            _numberOfBins = numberOfBins;
        }

        public void SetBinIntervalValues(IEnumerable<double> binIntervalValues)
        {
            // Copied into an array so that later changes to the caller's sequence do not alter the
            // text. Null becomes empty, which leaves the bin range out of every annotation.
            _binIntervalValues = binIntervalValues?.ToArray() ?? Array.Empty<double>();
        }

        public void SetUnit(Unit unit)
        {
            _unit = unit;
        }

        /// <summary>
        /// The text of a bar: its value, and its bin when the bin interval values hold both of its
        /// edges.
        /// </summary>
        private string GetAnnotationText(int binIndex, double value)
        {
            var text = value.ToNumberString(_axisY.NumberFormat);
            // Bin i spans edges i and i+1, so n bins need n+1 edges. For example, with edges {0,
            // 10, 20}, bin 1 shows "10 - 20" plus the unit, while bin 2 (2 + 1 is not below 3)
            // shows only its value.
            if (binIndex + 1 < _binIntervalValues.Length)
            {
                text += $"\n{_binIntervalValues[binIndex].ToNumberString(NumberFormat.Decimal)} - " +
                        $"{_binIntervalValues[binIndex + 1].ToNumberString(NumberFormat.Decimal)} {_unit.GetDescription()}";
            }

            return text;
        }

        protected override void UpdateValueAnnotation(Point mousePosition)
        {
            var barSeries = _getBarSeries();
            if (barSeries == null || !AxisX.CoordToValue((int)mousePosition.X, out var xValue)
                                  || !Lc.ViewXY.IsPositionOverGraphArea((int)mousePosition.X, (int)mousePosition.Y))
            {
                HideValueAnnotation();
                return;
            }

            // Bars sit at integer locations, so a pointer at x = 2.4 selects bin 2 and a pointer
            // at 2.6 selects bin 3.
            var binIndex = (int)Math.Round(xValue);
            // The upper bound is the smaller of the configured bin count and the series' value
            // count, so a bin count larger than the series cannot index past Values.
            if (binIndex < 0 || binIndex >= Math.Min(_numberOfBins, barSeries.ValuesCount))
            {
                HideValueAnnotation();
                return;
            }

            var value = barSeries.Values[binIndex].Value;
            ChartUtils.ExecuteOnUiThread(() =>
            {
                // The four annotation changes are bracketed by BeginUpdate and EndUpdate, so the
                // chart applies them together.
                Lc.BeginUpdate();
                ValueAnnotation.TargetAxisValues.X = binIndex;
                ValueAnnotation.TargetAxisValues.Y = value;
                ValueAnnotation.Text = GetAnnotationText(binIndex, value);
                ValueAnnotation.Visible = true;
                Lc.EndUpdate();
            });
        }

        protected override void HideValueAnnotation()
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                // The guard lets a hide request run even when no annotation object exists.
                if (ValueAnnotation != null)
                {
                    ValueAnnotation.Visible = false;
                }
            });
        }
    }
}

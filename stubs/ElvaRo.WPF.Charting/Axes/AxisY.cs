// Stands in for the ElvaRo WPF charting library's Y axis (not served by any registry here). It
// keeps its range and settings and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using ElvaRo.WPF.Charting.SeriesXY;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.Axes
{
    /// <summary>
    /// A Y axis; with stacked axes it sits in the layout segment SegmentIndex names.
    /// </summary>
    public class AxisY : AxisXYBase
    {
        public AxisY() : this(null)
        {
        }

        public AxisY(ViewXY owner) : base(owner)
        {
        }

        public MiniScale MiniScale { get; set; } = new MiniScale();

        public AxisUnits Units { get; } = new AxisUnits();

        public bool AllowAutoYFit { get; set; } = true;

        public int SegmentIndex { get; set; }

        /// <summary>
        /// The smallest and largest Y value of the axis' series; NaN when they hold none.
        /// </summary>
        public bool GetSeriesMinMax(out double min, out double max)
        {
            return GetValueRange(s => s.GetYRange(double.NegativeInfinity, double.PositiveInfinity), false, out min, out max);
        }

        /// <summary>
        /// Sets the range to the Y values of the axis' series, widened by marginPercent of their
        /// span at each end (only visible series, or only the points inside the X range of each
        /// series' axis, if so asked); changed tells whether the range moved.
        /// </summary>
        public bool Fit(double marginPercent, out bool changed, bool visibleSeriesOnly = false, bool shownXRangeOnly = false)
        {
            changed = false;
            if (!GetValueRange(s => GetYRangeOf(s, shownXRangeOnly), visibleSeriesOnly, out var min, out var max))
            {
                return false;
            }

            var margin = (max - min) * marginPercent / 100;
            changed = SetRange(min - margin, max + margin);
            return changed;
        }

        private (double Min, double Max)? GetYRangeOf(SeriesBaseXY series, bool shownXRangeOnly)
        {
            var index = series.AssignXAxisIndex;
            if (!shownXRangeOnly || index < 0 || index >= Owner.XAxes.Count)
            {
                return series.GetYRange(double.NegativeInfinity, double.PositiveInfinity);
            }

            var axisX = Owner.XAxes[index];
            return series.GetYRange(Math.Min(axisX.Minimum, axisX.Maximum), Math.Max(axisX.Minimum, axisX.Maximum));
        }

        protected override IEnumerable<SeriesBaseXY> AssignedSeries()
        {
            var index = Owner?.YAxes.IndexOf(this) ?? -1;
            return Owner?.AllSeries().Where(s => s.AssignYAxisIndex == index) ?? Enumerable.Empty<SeriesBaseXY>();
        }
    }

    /// <summary>
    /// The small scale drawn beside a Y axis.
    /// </summary>
    public class MiniScale
    {
        public bool Visible { get; set; } = true;
    }

    /// <summary>
    /// The unit text of an axis.
    /// </summary>
    public class AxisUnits
    {
        public bool Visible { get; set; } = true;
    }
}

// Stands in for the ElvaRo WPF charting library's XY axis base (not served by any registry here).
// It keeps its settings and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using ElvaRo.WPF.Charting.SeriesXY;
using ElvaRo.WPF.Charting.Titles;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.Axes
{
    /// <summary>
    /// An X or Y axis of the XY view.
    /// </summary>
    public abstract class AxisXYBase : AxisBase
    {
        protected AxisXYBase(ViewXY owner) : base(owner)
        {
        }

        public AxisTitle Title { get; set; } = new AxisTitle();

        public Color AxisColor { get; set; }

        public double AxisThickness { get; set; } = 1;

        public bool AllowScrolling { get; set; } = true;

        public bool AllowScaling { get; set; } = true;

        public bool ZoomingEnabled { get; set; } = true;

        public bool PanningEnabled { get; set; } = true;

        public bool AllowUserInteraction { get; set; } = true;

        public ScaleNibs ScaleNibs { get; set; } = new ScaleNibs();

        public double LogZeroClamp { get; set; }

        public AxisTickStyle MajorDivTickStyle { get; } = new AxisTickStyle();

        public AxisTickStyle MinorDivTickStyle { get; } = new AxisTickStyle();

        public int MinorDivCount { get; set; } = 1;

        public AxisValueType ValueType { get; set; }

        /// <summary>
        /// Tells whether a point of the control lies over the axis. The stand-in lays out no axis,
        /// so no point does.
        /// </summary>
        public bool IsPositionOver(int x, int y, bool includeLabels)
        {
            return false;
        }

        /// <summary>
        /// The axis value at a screen coordinate of the control. The stand-in lays out no axis, so
        /// it finds none.
        /// </summary>
        public bool CoordToValue(int coord, out double value)
        {
            value = double.NaN;
            return false;
        }

        /// <summary>
        /// The values at which the axis has its major ticks: the custom ticks when they are
        /// enabled, else the multiples of a step of 1, 2 or 5 times a power of ten that divides the
        /// range into at most ten parts (on a logarithmic scale, the powers of ten in the range).
        /// </summary>
        public double[] GetMajorTicks()
        {
            if (CustomTicksEnabled)
            {
                return CustomTicks.Select(t => t.AxisValue).ToArray();
            }

            var min = Math.Min(Minimum, Maximum);
            var max = Math.Max(Minimum, Maximum);
            if (double.IsNaN(min) || double.IsInfinity(min) || double.IsNaN(max) || double.IsInfinity(max))
            {
                return Array.Empty<double>();
            }

            if (ScaleType == ScaleType.Logarithmic)
            {
                if (max <= 0)
                {
                    return Array.Empty<double>();
                }

                var first = Math.Ceiling(Math.Log10(Math.Max(min, LogZeroClamp > 0 ? LogZeroClamp : double.Epsilon)));
                var last = Math.Floor(Math.Log10(max));
                var decades = new List<double>();
                for (var exponent = first; exponent <= last; exponent++)
                {
                    decades.Add(Math.Pow(10, exponent));
                }

                return decades.ToArray();
            }

            if (max - min <= 0)
            {
                return new[] { min };
            }

            var step = NiceStep((max - min) / 10);
            var ticks = new List<double>();
            for (var tick = Math.Ceiling(min / step) * step; tick <= max + step * 1e-9; tick += step)
            {
                ticks.Add(Math.Round(tick / step) * step);
            }

            return ticks.ToArray();
        }

        private static double NiceStep(double roughStep)
        {
            var power = Math.Pow(10, Math.Floor(Math.Log10(roughStep)));
            foreach (var factor in new[] { 1d, 2d, 5d, 10d })
            {
                if (factor * power >= roughStep)
                {
                    return factor * power;
                }
            }

            return 10 * power;
        }

        /// <summary>
        /// The series of the owner view that are drawn against this axis.
        /// </summary>
        protected abstract IEnumerable<SeriesBaseXY> AssignedSeries();

        /// <summary>
        /// The smallest and largest value of the series of this axis along it; false when they
        /// hold no value.
        /// </summary>
        protected bool GetValueRange(Func<SeriesBaseXY, (double Min, double Max)?> rangeOf, bool visibleOnly,
            out double min, out double max)
        {
            var ranges = AssignedSeries()
                .Where(s => s.Visible || !visibleOnly)
                .Select(rangeOf)
                .Where(r => r.HasValue)
                .Select(r => r.Value)
                .ToList();
            min = ranges.Count == 0 ? double.NaN : ranges.Min(r => r.Min);
            max = ranges.Count == 0 ? double.NaN : ranges.Max(r => r.Max);
            return ranges.Count > 0;
        }
    }

    /// <summary>
    /// Grid lines of an axis.
    /// </summary>
    public class GridOptions
    {
        public bool Visible { get; set; }

        public Color Color { get; set; }

        public LinePattern Pattern { get; set; }
    }

    /// <summary>
    /// Tick marks of an axis.
    /// </summary>
    public class AxisTickStyle
    {
        public bool Visible { get; set; } = true;

        public Color Color { get; set; }

        public Alignment Alignment { get; set; }
    }

    /// <summary>
    /// The handles at the ends of an axis by which the user scales it.
    /// </summary>
    public class ScaleNibs
    {
    }
}

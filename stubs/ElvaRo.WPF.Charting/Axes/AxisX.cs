// Stands in for the ElvaRo WPF charting library's X axis (not served by any registry here). It
// keeps its range, scroll position and settings and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using ElvaRo.WPF.Charting.SeriesXY;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.Axes
{
    /// <summary>
    /// An X axis. As a time axis its values are seconds counted from the axis' date origin.
    /// </summary>
    public class AxisX : AxisXYBase
    {
        /// <summary>
        /// The moment that time value 0 stands for.
        /// </summary>
        private static readonly DateTime DateOrigin = new DateTime(2000, 1, 1);

        public AxisX() : this(null)
        {
        }

        public AxisX(ViewXY owner) : base(owner)
        {
        }

        public XAxisScrollMode ScrollMode { get; set; }

        /// <summary>
        /// The value at the scrolling edge of the axis, as the caller moves it.
        /// </summary>
        public double ScrollPosition { get; set; }

        public double SteppingInterval { get; set; }

        public bool LabelsVisible { get; set; } = true;

        public string LabelsTimeFormat { get; set; }

        public Alignment LabelsPosition { get; set; }

        public double DateTimeToAxisValue(DateTime dateTime)
        {
            return (dateTime - DateOrigin).TotalSeconds;
        }

        public DateTime AxisValueToDateTime(double value)
        {
            return DateOrigin.AddSeconds(value);
        }

        /// <summary>
        /// Sets the range to the smallest and largest X value of the axis' series (only the visible
        /// ones if so asked); changed tells whether the range moved.
        /// </summary>
        public bool Fit(out bool changed, bool visibleSeriesOnly)
        {
            changed = GetValueRange(s => s.GetXRange(), visibleSeriesOnly, out var min, out var max)
                && SetRange(min, max);
            return changed;
        }

        protected override IEnumerable<SeriesBaseXY> AssignedSeries()
        {
            var index = Owner?.XAxes.IndexOf(this) ?? -1;
            return Owner?.AllSeries().Where(s => s.AssignXAxisIndex == index) ?? Enumerable.Empty<SeriesBaseXY>();
        }
    }
}

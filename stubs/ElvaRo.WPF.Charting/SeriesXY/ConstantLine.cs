// Stands in for the ElvaRo WPF charting library's constant line (not served by any registry here).
// It keeps its value and settings and draws nothing.
using System;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.Titles;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.SeriesXY
{
    /// <summary>
    /// A horizontal line at one value of its Y axis.
    /// </summary>
    public class ConstantLine : IDisposable
    {
        public ConstantLine(ViewXY owner, AxisX axisX, AxisY axisY)
        {
            Owner = owner;
            AssignXAxisIndex = owner.XAxes.IndexOf(axisX);
            AssignYAxisIndex = owner.YAxes.IndexOf(axisY);
        }

        public ViewXY Owner { get; }

        public int AssignXAxisIndex { get; set; }

        public int AssignYAxisIndex { get; set; }

        public double Value { get; set; }

        public SeriesTitle Title { get; } = new SeriesTitle();

        public LineStyle LineStyle { get; set; } = new LineStyle();

        public bool Visible { get; set; } = true;

        public bool Behind { get; set; }

        public bool AllowUserInteraction { get; set; } = true;

        /// <summary>
        /// Holds nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

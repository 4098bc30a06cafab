// Stands in for the ElvaRo WPF charting library's line-series cursor (not served by any registry
// here). It keeps its position and settings and draws nothing.
using System;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.SeriesXY
{
    /// <summary>
    /// A vertical line at one value of its X axis.
    /// </summary>
    public class LineSeriesCursor : IDisposable
    {
        public LineSeriesCursor(ViewXY owner, AxisX axisX)
        {
            Owner = owner;
            AssignXAxisIndex = owner.XAxes.IndexOf(axisX);
        }

        public ViewXY Owner { get; }

        public int AssignXAxisIndex { get; set; }

        public double ValueAtXAxis { get; set; }

        public LineStyle LineStyle { get; set; } = new LineStyle();

        public CursorStyle Style { get; set; }

        public PointShapeStyle TrackPoint { get; } = new PointShapeStyle();

        public bool SnapToPoints { get; set; }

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

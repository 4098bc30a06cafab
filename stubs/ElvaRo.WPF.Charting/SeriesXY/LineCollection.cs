// Stands in for the ElvaRo WPF charting library's line collection (not served by any registry
// here). It keeps the line segments it is given and draws nothing.
using System;
using System.Linq;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.SeriesXY
{
    /// <summary>
    /// Separate line segments from (AX, AY) to (BX, BY), all in one style.
    /// </summary>
    public class LineCollection : SeriesBaseXY
    {
        private SegmentLine[] _lines = Array.Empty<SegmentLine>();

        public LineCollection()
        {
        }

        public LineCollection(ViewXY owner, AxisX axisX, AxisY axisY) : base(owner, axisX, axisY)
        {
        }

        public SegmentLine[] Lines
        {
            get => _lines;
            set => _lines = value ?? Array.Empty<SegmentLine>();
        }

        public LineStyle LineStyle { get; set; } = new LineStyle();

        public void Clear()
        {
            Lines = Array.Empty<SegmentLine>();
        }

        internal override (double Min, double Max)? GetXRange()
        {
            var xs = _lines.SelectMany(l => new[] { l.AX, l.BX }).ToList();
            return xs.Count == 0 ? null : (xs.Min(), xs.Max());
        }

        internal override (double Min, double Max)? GetYRange(double xMin, double xMax)
        {
            var ys = _lines.SelectMany(l => new[] { (l.AX, l.AY), (l.BX, l.BY) })
                .Where(p => p.Item1 >= xMin && p.Item1 <= xMax)
                .Select(p => p.Item2)
                .ToList();
            return ys.Count == 0 ? null : (ys.Min(), ys.Max());
        }
    }

    /// <summary>
    /// A line segment from (AX, AY) to (BX, BY).
    /// </summary>
    public struct SegmentLine
    {
        public double AX { get; set; }

        public double AY { get; set; }

        public double BX { get; set; }

        public double BY { get; set; }
    }
}

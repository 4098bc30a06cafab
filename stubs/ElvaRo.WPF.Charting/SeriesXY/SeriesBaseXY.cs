// Stands in for the ElvaRo WPF charting library's XY series base (not served by any registry
// here). It keeps its settings and the axes it is drawn against, and draws nothing.
using System;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.Titles;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.SeriesXY
{
    /// <summary>
    /// A series of the XY view, drawn against the X and Y axis of the view that its axis indexes
    /// name.
    /// </summary>
    public abstract class SeriesBaseXY : IDisposable
    {
        protected SeriesBaseXY()
        {
        }

        protected SeriesBaseXY(ViewXY owner, AxisX axisX, AxisY axisY)
        {
            Owner = owner;
            AssignXAxisIndex = owner.XAxes.IndexOf(axisX);
            AssignYAxisIndex = owner.YAxes.IndexOf(axisY);
        }

        public ViewXY Owner { get; }

        public int AssignXAxisIndex { get; set; }

        public int AssignYAxisIndex { get; set; }

        public SeriesTitle Title { get; } = new SeriesTitle();

        public bool Visible { get; set; } = true;

        public bool ShowInLegendBox { get; set; } = true;

        public int LegendBoxIndex { get; set; }

        public bool AllowUserInteraction { get; set; } = true;

        public Highlight Highlight { get; set; }

        public bool Behind { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// The smallest and largest X value the series holds; null when it holds none.
        /// </summary>
        internal abstract (double Min, double Max)? GetXRange();

        /// <summary>
        /// The smallest and largest Y value of the points whose X lies between xMin and xMax; null
        /// when there is none.
        /// </summary>
        internal abstract (double Min, double Max)? GetYRange(double xMin, double xMax);

        /// <summary>
        /// Holds nothing to release.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}

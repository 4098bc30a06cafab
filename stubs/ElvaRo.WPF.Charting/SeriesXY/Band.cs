// Stands in for the ElvaRo WPF charting library's band (not served by any registry here). It keeps
// its range and settings and draws nothing.
using System;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.SeriesXY
{
    /// <summary>
    /// A filled strip from ValueBegin to ValueEnd along the axis its Binding names.
    /// </summary>
    public class Band : IDisposable
    {
        public Band(ViewXY owner, AxisX axisX, AxisY axisY)
        {
            Owner = owner;
            AssignXAxisIndex = owner.XAxes.IndexOf(axisX);
            AssignYAxisIndex = owner.YAxes.IndexOf(axisY);
        }

        public ViewXY Owner { get; }

        public int AssignXAxisIndex { get; set; }

        public int AssignYAxisIndex { get; set; }

        public AxisBinding Binding { get; set; }

        public double ValueBegin { get; set; }

        public double ValueEnd { get; set; }

        public Fill Fill { get; set; } = new Fill();

        public double BorderWidth { get; set; }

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

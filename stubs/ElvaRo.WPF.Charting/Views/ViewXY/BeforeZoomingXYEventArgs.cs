// Stands in for the ElvaRo WPF charting library's zoom event arguments (not served by any
// registry here).
using System.Collections.Generic;
using System.ComponentModel;
using ElvaRo.WPF.Charting.Axes;

namespace ElvaRo.WPF.Charting.Views.ViewXY
{
    /// <summary>
    /// The ranges a zoom is about to set, one entry per axis; Cancel keeps the old ones.
    /// </summary>
    public class BeforeZoomingXYEventArgs : CancelEventArgs
    {
        public BeforeZoomingXYEventArgs(IList<RangeChangeInfo> xRanges, IList<RangeChangeInfo> yRanges)
        {
            XRanges = xRanges;
            YRanges = yRanges;
        }

        public IList<RangeChangeInfo> XRanges { get; }

        public IList<RangeChangeInfo> YRanges { get; }
    }

    /// <summary>
    /// The old and new range of one axis.
    /// </summary>
    public class RangeChangeInfo
    {
        public RangeChangeInfo(AxisBase axis, double oldMin, double oldMax, double newMin, double newMax)
        {
            Axis = axis;
            OldMin = oldMin;
            OldMax = oldMax;
            NewMin = newMin;
            NewMax = newMax;
        }

        public AxisBase Axis { get; }

        public double OldMin { get; }

        public double OldMax { get; }

        public double NewMin { get; }

        public double NewMax { get; }
    }
}

// Stands in for the ElvaRo WPF charting library's XY view options (not served by any registry
// here). They are kept; the stand-in draws nothing and takes no mouse input.
using System.Collections.Generic;
using System.Windows.Media;

namespace ElvaRo.WPF.Charting.Views.ViewXY
{
    public class ViewBorder
    {
        public Color Color { get; set; }

        public bool RenderBehindSeries { get; set; }

        public bool Visible { get; set; } = true;
    }

    public class ZoomPanOptions
    {
        public UserInteractiveDeviceButtonAction DevicePrimaryButtonAction { get; set; }

        public UserInteractiveDeviceButtonAction DeviceSecondaryButtonAction { get; set; }

        public UserInteractiveDeviceButtonAction DeviceTertiaryButtonAction { get; set; }

        public AxisWheelAction AxisWheelAction { get; set; }

        public RightToLeftZoomActionXY RightToLeftZoomAction { get; set; }

        public AutoYFitOptions AutoYFit { get; } = new AutoYFitOptions();

        public Fill ZoomRectFill { get; set; } = new Fill();

        public LineStyle ZoomRectLine { get; set; } = new LineStyle();

        public bool RectangleZoomLimitInsideGraph { get; set; }
    }

    public class AutoYFitOptions
    {
        public bool Enabled { get; set; }
    }

    public class BarViewOptions
    {
        public BarsGrouping Grouping { get; set; }

        public BarsOrientation Orientation { get; set; }
    }

    /// <summary>
    /// How the axes are placed around the graph; with stacked Y axes, each axis takes the segment
    /// its SegmentIndex names.
    /// </summary>
    public class AxisLayout
    {
        public AxisLayout(ViewXY owner)
        {
            Owner = owner;
        }

        public ViewXY Owner { get; }

        public bool AutoAdjustMargins { get; set; } = true;

        public bool XAxisTitleAutoPlacement { get; set; } = true;

        public bool YAxisTitleAutoPlacement { get; set; } = true;

        public YAxesLayout YAxesLayout { get; set; }

        public double SegmentsGap { get; set; }

        public XAxisAutoPlacement XAxisAutoPlacement { get; set; }

        public YAxisAutoPlacement YAxisAutoPlacement { get; set; }

        public List<YAxisSegment> Segments { get; } = new List<YAxisSegment>();
    }

    public class YAxisSegment
    {
        public YAxisSegment(AxisLayout owner)
        {
            Owner = owner;
        }

        public AxisLayout Owner { get; }

        public double Height { get; set; } = 1;
    }
}

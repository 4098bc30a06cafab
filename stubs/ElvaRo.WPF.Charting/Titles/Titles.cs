// Stands in for the ElvaRo WPF charting library's titles (not served by any registry here). They
// keep their text and settings; nothing is drawn.
using System.Windows.Media;

namespace ElvaRo.WPF.Charting.Titles
{
    /// <summary>
    /// The title of the chart.
    /// </summary>
    public class ChartTitle
    {
        public string Text { get; set; }

        public bool Visible { get; set; } = true;
    }

    /// <summary>
    /// The title of an axis.
    /// </summary>
    public class AxisTitle
    {
        public string Text { get; set; }

        public bool Visible { get; set; } = true;

        public Color Color { get; set; }

        public WpfFont Font { get; set; } = new WpfFont();

        public Shadow Shadow { get; } = new Shadow();

        public double DistanceToAxis { get; set; }

        public YAxisTitleAlignmentHorizontal HorizontalAlign { get; set; }

        public bool AllowDragging { get; set; } = true;

        public bool AllowUserInteraction { get; set; } = true;
    }

    /// <summary>
    /// The title of a series or line.
    /// </summary>
    public class SeriesTitle
    {
        public string Text { get; set; }

        public bool Visible { get; set; } = true;

        public Color Color { get; set; }
    }
}

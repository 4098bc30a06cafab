// Stands in for the ElvaRo WPF charting library's line style (not served by any registry here).
// It keeps what it is given and draws nothing.
using System.Windows.Media;

namespace ElvaRo.WPF.Charting
{
    /// <summary>
    /// Colour, width, pattern and smoothing of a line.
    /// </summary>
    public class LineStyle
    {
        public Color Color { get; set; }

        public double Width { get; set; } = 1;

        public LinePattern Pattern { get; set; }

        public LineAntialias AntiAliasing { get; set; }
    }
}

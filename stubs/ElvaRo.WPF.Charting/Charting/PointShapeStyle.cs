// Stands in for the ElvaRo WPF charting library's point shape style (not served by any registry
// here).
using System.Windows.Media;

namespace ElvaRo.WPF.Charting
{
    /// <summary>
    /// How a point, a track point or a marker symbol is drawn.
    /// </summary>
    public class PointShapeStyle
    {
        public Shape Shape { get; set; }

        public Color Color1 { get; set; }

        public Color Color2 { get; set; }

        public Color Color3 { get; set; }

        public double Width { get; set; } = 5;

        public double Height { get; set; } = 5;
    }
}

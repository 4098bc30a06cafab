// Stands in for the ElvaRo WPF charting library's series event marker (not served by any registry
// here). It keeps its place and settings and draws nothing.
using System;
using System.Windows.Media;

namespace ElvaRo.WPF.Charting.EventMarkers
{
    /// <summary>
    /// A marker symbol with a label at a point of a series.
    /// </summary>
    public class SeriesEventMarker : IDisposable
    {
        public double XValue { get; set; }

        public double YValue { get; set; }

        public MarkerSymbol Symbol { get; set; } = new MarkerSymbol();

        public MarkerLabel Label { get; set; } = new MarkerLabel();

        public bool Visible { get; set; } = true;

        public bool AllowUserInteraction { get; set; } = true;

        /// <summary>
        /// Holds nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The symbol of a marker.
    /// </summary>
    public class MarkerSymbol
    {
        public SeriesMarkerPointShape Shape { get; set; }

        public GradientFillPoint GradientFill { get; set; }

        public Color Color1 { get; set; }

        public Color Color2 { get; set; }

        public Color Color3 { get; set; }

        public double BorderWidth { get; set; } = 1;
    }

    /// <summary>
    /// The label of a marker.
    /// </summary>
    public class MarkerLabel
    {
        public bool Visible { get; set; } = true;

        public string Text { get; set; }
    }
}

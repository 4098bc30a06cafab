// Stands in for the ElvaRo WPF charting library's legend box (not served by any registry here). It
// keeps its settings and draws nothing.
using System.Windows.Media;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.WPFCustomizations
{
    public enum LegendBoxLayout { Automatic }

    public enum LegendBoxPositionXY { CustomOffset }

    /// <summary>
    /// The box that lists the series titles.
    /// </summary>
    public class LegendBoxXY
    {
        public LegendBoxXY(ViewXY owner)
        {
            Owner = owner;
        }

        public ViewXY Owner { get; }

        public bool Visible { get; set; } = true;

        public LegendBoxPositionXY Position { get; set; }

        public PointDoubleXY Offset { get; } = new PointDoubleXY();

        public LegendBoxLayout Layout { get; set; }

        public Fill Fill { get; set; } = new Fill();

        public Color BorderColor { get; set; }

        public double BorderWidth { get; set; }

        public Shadow Shadow { get; } = new Shadow();

        public Highlight Highlight { get; set; }

        public bool HighlightSeriesOnTitle { get; set; }

        public Color HighlightSeriesTitleColor { get; set; }

        public Color SeriesTitleColor { get; set; }

        public bool UseSeriesTitlesColors { get; set; }

        public bool ShowCheckboxes { get; set; }

        public WpfFont CategoryFont { get; set; } = new WpfFont();
    }
}

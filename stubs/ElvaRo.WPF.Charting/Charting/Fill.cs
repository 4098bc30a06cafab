// Stands in for the ElvaRo WPF charting library's fill settings (not served by any registry here).
// It keeps what it is given and draws nothing.
using System.Windows.Media;

namespace ElvaRo.WPF.Charting
{
    /// <summary>
    /// How an area (chart background, bar, band, annotation) is filled.
    /// </summary>
    public class Fill
    {
        public Color Color { get; set; }

        public Color GradientColor { get; set; }

        public GradientFill GradientFill { get; set; }

        public RectFillStyle Style { get; set; } = RectFillStyle.ColorOnly;

        public BitmapFill Bitmap { get; } = new BitmapFill();
    }

    /// <summary>
    /// The image of a fill and how it is laid out.
    /// </summary>
    public class BitmapFill
    {
        public ImageSource Image { get; set; }

        public BitmapFillLayout Layout { get; set; }
    }
}

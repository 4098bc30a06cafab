// Stands in for the ElvaRo WPF charting library's font (not served by any registry here).
using Font = System.Drawing.Font;

namespace ElvaRo.WPF.Charting
{
    /// <summary>
    /// A font for chart texts, taken over from a drawing font (a null font keeps the defaults).
    /// </summary>
    public class WpfFont
    {
        public WpfFont()
        {
        }

        public WpfFont(Font font)
        {
            if (font == null)
            {
                return;
            }

            Family = font.FontFamily.Name;
            Size = font.SizeInPoints;
            Bold = font.Bold;
        }

        public string Family { get; set; }

        public double Size { get; set; } = 10;

        public bool Bold { get; set; }
    }
}

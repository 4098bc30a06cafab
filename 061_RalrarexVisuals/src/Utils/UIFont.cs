/*
 * Describes a UI font through a base size, a rem multiplier, a family and a weight, and can build
 * a matching System.Drawing font from them.
 */
using System.Windows;
using System.Windows.Media;

namespace Ralrarex.Visuals.Utils
{
    public class UIFont
    {
        /// <summary>
        /// Converts WPF device-independent units (1/96 inch) to points (1/72 inch).
        /// </summary>
        private const double DrawingFontToWpfSizeFactor = 0.75;
        /// <summary>
        /// Reads the FamilyName constant declared below; constants are fixed at compile time, so
        /// their order of declaration does not matter here.
        /// </summary>
        private static readonly FontFamily DefaultFamily = new FontFamily(FamilyName);
        private static readonly FontWeight DefaultWeight = FontWeights.Normal;
        private const string FamilyName = "Segoe UI";
        private const double DefaultBaseSize = 14d;

        public System.Drawing.Font CreateDrawingFont()
        {
            var fontStyle = System.Drawing.FontStyle.Regular;

            // Drawing Font does not Support DemiBold/Heavy
            if (Weight == FontWeights.Bold || Weight == FontWeights.DemiBold || Weight == FontWeights.Heavy)
            {
                fontStyle = System.Drawing.FontStyle.Bold;
            }

            // Always uses the Segoe UI family constant, not the Family property. Example: BaseSize
            // 14 and SizeRem 1 give 14 * 1 * 0.75 = 10.5 points.
            return new System.Drawing.Font(new System.Drawing.FontFamily(FamilyName),
                (float)(BaseSize * SizeRem * DrawingFontToWpfSizeFactor), fontStyle);
        }

        public double BaseSize { get; set; } = DefaultBaseSize;

        public double SizeRem { get; set; } = 1d;

        public FontFamily Family { get; set; } = DefaultFamily;

        public FontWeight Weight { get; set; } = DefaultWeight;
    }
}

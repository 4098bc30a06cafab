using System;
using System.Globalization;
using Ralrarex.Visuals.Converters;
using DevExpress.Xpf.LayoutControl;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    /// <summary>
    ///     Simple value converter to map the <see cref="TileSize" /> enumeration to configured values
    /// </summary>
    public class TileSizeConverter : ValueConverterBase
    {
        public object SmallValue { get; set; }

        public object LargeValue { get; set; }

        public object ExtraLargeValue { get; set; }

        /// <summary>
        ///     Converts a value.
        /// </summary>
        /// <param name="value">Source value</param>
        /// <param name="targetType">Type of target</param>
        /// <param name="parameter">
        ///     Optional converter parameter. Leave null and instead declare the values for small, large and extra large, as this
        ///     provides the advantage of XAML Intellisense
        /// </param>
        /// <param name="culture"></param>
        /// <returns>The value for small, large or extra large</returns>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TileSize tileSize;

            // Any value that is not a TileSize, including null, is rejected here, so bindings must
            // always supply the enumeration.
            if (value is TileSize size)
            {
                tileSize = size;
            }
            else
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Only the three listed sizes map to a value; any other TileSize member falls through
            // to the out-of-range exception below.
            switch (tileSize)
            {
                case TileSize.Small:
                    return SmallValue;
                case TileSize.Large:
                    return LargeValue;
                case TileSize.ExtraLarge:
                    return ExtraLargeValue;
            }

            throw new ArgumentOutOfRangeException();
        }
    }
}

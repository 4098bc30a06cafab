/*
 * Treats two brushes as equal when their own Equals holds, or when both are SolidColorBrush
 * instances with the same Color. Null on either side is never equal. TrySelectEqualBrush returns
 * the first such match in a collection, or else the given brush.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils
{
    public static class BrushExtensions
    {
        public static bool EqualsBrush(this Brush b1, Brush b2)
        {
            if (null == b1 || null == b2)
            {
                return false;
            }

            if (!b1.Equals(b2))
            {
                // Only Color is compared, so two red solid brushes that differ in Opacity count as
                // equal.
                return b1 is SolidColorBrush solidColorBrush1 && b2 is SolidColorBrush solidColorBrush2 && solidColorBrush1.Color.Equals(solidColorBrush2.Color);
            }
            return true;
        }
        public static Brush TrySelectEqualBrush(this Brush brush, IEnumerable<Brush> coll)
        {
            return coll.FirstOrDefault<Brush>((x => x.EqualsBrush(brush))) ?? brush;
        }
    }
}

/*
 * A plain settable pair: an optional design-time Visibility and an untyped value to compare
 * against.
 */
using System.Windows;

namespace Ralrarex.Visuals.Converters
{
    public class VisibilityConverterParameter
    {
        public Visibility? DesigntimeVisibility { get; set; }

        public object CompareValue { get; set; }
    }
}

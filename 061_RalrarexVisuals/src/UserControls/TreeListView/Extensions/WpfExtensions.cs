/*
 * Climbs from an element towards the root until it finds an ancestor of type T, returning null if
 * none is found. At each step it follows the visual parent and falls back to the logical parent
 * when the element is not a Visual or Visual3D, or has no visual parent.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Ralrarex.Visuals.UserControls.TreeListView.Extensions;

internal static class WpfExtensions
{
    internal static T? VisualUpwardSearch<T>(DependencyObject source, bool includeSource = true)
        where T : class
    {
        DependencyObject? item = source;

        // When includeSource is false, the source is skipped even if it is already a T, so the
        // search starts with its parent.
        while (item != null && (item is not T || (!includeSource && item == source)))
        {
            DependencyObject? parent = null;
            if (item is Visual || item is Visual3D)
            {
                parent = VisualTreeHelper.GetParent(item);
            }

            // Without this fallback, elements outside the visual tree, or visuals whose visual
            // parent is null, would end the search too early.
            if (parent == null)
            {
                item = LogicalTreeHelper.GetParent(item);
            }
            else
            {
                item = parent;
            }
        }

        return item as T;
    }
}

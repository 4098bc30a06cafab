/*
 * Computes how deeply a TreeViewItem is nested by counting its TreeViewItem ancestors in the
 * visual tree. Top-level items return 0, and each enclosing item adds 1 through recursion.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Ralrarex.Visuals.UserControls.TreeListView.Extensions;

internal static class TreeViewItemExtensions
{
    public static int GetDepth(this TreeViewItem item)
    {
        while (GetParent(item) is {} parent)
        {
            return parent.GetDepth() + 1;
        }

        return 0;
    }

    private static TreeViewItem? GetParent(TreeViewItem? item)
    {
        DependencyObject? parent = item != null ? VisualTreeHelper.GetParent(item) : null;
        // Skips the intermediate visual elements between nested items. The walk stops at a
        // TreeViewItem, at the owning TreeView, or at the root; only a TreeViewItem is returned,
        // so reaching the TreeView yields null and ends the depth count.
        while (parent is not null and not TreeViewItem and not TreeView)
        {
            parent = VisualTreeHelper.GetParent(parent);
        }

        return parent as TreeViewItem;
    }
}

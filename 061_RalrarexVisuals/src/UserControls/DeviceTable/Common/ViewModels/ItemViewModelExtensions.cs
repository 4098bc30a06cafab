/*
 * Extension helpers that classify tree items as process-data input or output and walk their
 * children. A composite takes its category from its children, recursively.
 */
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

public static class ItemViewModelExtensions
{
    public static bool IsPdiItem(this IItemViewModel item)
    {
        // An item carrying a data item is judged only by that item's category, even if it is also
        // a composite.
        if ((item as IHaveDataItem)?.Item is IDataItem dataItem)
        {
            return dataItem.GetCategory() == Category.PdIn;
        }

        if (item is ICompositeItemViewModel composite)
        {
            // All() is true for an empty sequence, so a composite with no children counts as a
            // PdIn item. A composite with children of both PdIn and PdOut categories counts as
            // neither.
            if (composite.Children.All(x => x.IsPdiItem()))
            {
                return true;
            }
        }

        return false;
    }

    public static bool IsPdoItem(this IItemViewModel item)
    {
        if ((item as IHaveDataItem)?.Item is IDataItem dataItem)
        {
            return dataItem.GetCategory() == Category.PdOut;
        }

        if (item is ICompositeItemViewModel composite)
        {
            if (composite.Children.All(x => x.IsPdoItem()))
            {
                return true;
            }
        }

        return false;
    }

    public static IEnumerable<IItemViewModel> GetChildren(this IItemViewModel ioddItem)
    {
        // Non-composite items report no children, which the recursion in GetLeaves treats as a
        // leaf.
        return ioddItem is ICompositeItemViewModel composite ? composite.Children : [];
    }

    public static IEnumerable<IItemViewModel> GetVisibleChildren(this IItemViewModel ioddItem)
    {
        return ioddItem is ICompositeItemViewModel composite ? composite.VisibleChildren : [];
    }

    /// <summary>
    /// The items below this one (itself included) that have no children, found through the given
    /// children (all or only the visible ones).
    /// </summary>
    public static IEnumerable<IItemViewModel> GetLeaves(this IItemViewModel item, Func<IItemViewModel, IEnumerable<IItemViewModel>> getChildren)
    {
        var children = getChildren(item).ToArray();
        // Example: when called with GetVisibleChildren, a composite whose children are all hidden
        // has no visible children and is itself returned as a leaf.
        return children.Length == 0 ? [item] : children.SelectMany(child => child.GetLeaves(getChildren));
    }
}

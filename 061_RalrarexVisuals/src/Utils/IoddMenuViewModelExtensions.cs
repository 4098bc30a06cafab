/*
 * Collects every leaf item under a menu, depth first in child order. It descends only into
 * children that are themselves menus. The top-level loop and the recursive helper apply the same
 * leaf test, so leaves at any depth are gathered into one list.
 */
using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;

namespace Ralrarex.Visuals.Utils;

public static class IoddMenuViewModelExtensions
{
    public static List<IIoddItem> GetLeafItems(this IoddMenuViewModel menuViewModel)
    {
        List<IIoddItem> leafItems = new();

        foreach (IIoddItem child in menuViewModel.Children)
        {
            if (child is IoddLeafItem)
            {
                leafItems.Add(child);
                continue;
            }

            GetLeafItemsRecursively(child, leafItems);
        }

        return leafItems;
    }

    private static void GetLeafItemsRecursively(IIoddItem ioddItem, ICollection<IIoddItem> leafItems)
    {
        // Children that are neither leaves nor menus are skipped silently, along with anything
        // beneath them.
        if (ioddItem is not IoddMenuViewModel ioddMenuViewModel)
        {
            return;
        }

        foreach (IIoddItem child in ioddMenuViewModel.Children)
        {
            if (child is IoddLeafItem)
            {
                leafItems.Add(child);
                continue;
            }

            GetLeafItemsRecursively(child, leafItems);
        }
    }
}

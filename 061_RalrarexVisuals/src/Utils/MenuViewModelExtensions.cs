/*
 * Flattens a composite view-model tree into a depth-first list of its LeafItemViewModelBase items,
 * excluding the root itself. The public method walks the root's children and passes each non-leaf
 * child to a recursive helper. The helper appends into the same shared list, so the result follows
 * Children order at every level.
 */
using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.Utils
{
    public static class MenuViewModelExtensions
    {
        public static List<IItemViewModel> GetLeafItems(this ICompositeItemViewModel menuViewModel)
        {
            var leafItems = new List<IItemViewModel>();

            foreach (var ioddItem in menuViewModel.Children)
            {
                // A leaf is added as it is and not searched further, even if it also has children.
                if (ioddItem is LeafItemViewModelBase)
                {
                    leafItems.Add(ioddItem);
                    continue;
                }

                GetLeafItemsRecursively(ioddItem, leafItems);
            }

            return leafItems;
        }

        private static void GetLeafItemsRecursively(IItemViewModel ioddItem, List<IItemViewModel> leafItems)
        {
            // Children that are neither leaves nor composites are dropped without a trace.
            if (!(ioddItem is ICompositeItemViewModel ioddCompositeItem))
            {
                return;
            }

            foreach (var menuItem in ioddCompositeItem.Children)
            {
                if (menuItem is LeafItemViewModelBase)
                {
                    leafItems.Add(menuItem);
                    continue;
                }

                GetLeafItemsRecursively(menuItem, leafItems);
            }
        }
    }
}

/*
 * Selector node for a product group, built recursively from a TreeNode: child categories first,
 * then product entries, each inserted in text order through ItemComparator.IsBefore.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

public class SelectorCategoryViewModel : ItemSelectorStringViewModel
{
    public SelectorCategoryViewModel(TreeNode node)
        : base(node, node.ProductGroup?.Name, true, true)
    {
        if (node.Children == null)
        {
            return;
        }

        List<TreeNode> allTreeNodes = node.Children.OfType<TreeNode>().ToList();
        foreach (TreeNode childNode in allTreeNodes)
        {
            // Unlike the root, which uses HasLeaves, a subgroup is shown whenever its child list
            // is non-empty, even if that list holds only empty subgroups.
            if (childNode.Children != null && childNode.Children.Count > 0)
            {
                AddChildSorted(new SelectorCategoryViewModel(childNode), ItemComparator.IsBefore);
            }
        }

        List<TreeLeaf> allTreeLeaves = node.Children.OfType<TreeLeaf>().ToList();
        foreach (TreeLeaf childLeave in allTreeLeaves)
        {
            AddChildSorted(new SelectorEntryViewModel(childLeave.Item), ItemComparator.IsBefore);
        }
    }
}

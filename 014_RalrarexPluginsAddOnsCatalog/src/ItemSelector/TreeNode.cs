/*
 * Inner node of the intermediate catalog tree, wrapping a product group; HasLeaves tells whether
 * any product lies somewhere below it.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

namespace Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

public class TreeNode : ITreeElement
{
    /// <summary>
    /// Null until ItemSelectorBuilder assigns a list; a null list counts as having no leaves.
    /// </summary>
    public List<ITreeElement> Children;

    public TreeNode(ProductGroup productGroup)
    {
        ProductGroup = productGroup;
    }

    public ProductGroup ProductGroup { get; }

    public bool HasLeaves()
    {
        return HasAtLeastOneLeaf(this);
    }

    /// <summary>
    /// Checks direct leaves first, then recurses into child nodes, stopping at the first leaf
    /// found.
    /// </summary>
    private bool HasAtLeastOneLeaf(TreeNode node)
    {
        if (node.Children == null)
        {
            return false;
        }

        if (node.Children.OfType<TreeLeaf>().Any())
        {
            return true;
        }

        foreach (TreeNode childNode in node.Children.OfType<TreeNode>())
        {
            if (HasAtLeastOneLeaf(childNode))
            {
                return true;
            }
        }

        return false;
    }
}

/*
 * Leaf of the intermediate catalog tree built by ItemSelectorBuilder, wrapping one product.
 */
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

namespace Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

public class TreeLeaf : ITreeElement
{
    public TreeLeaf(ProductInfo item)
    {
        Item = item;
    }

    public ProductInfo Item { get; }
}

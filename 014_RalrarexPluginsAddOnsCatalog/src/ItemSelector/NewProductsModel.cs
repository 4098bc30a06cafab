/*
 * Links each newly added product to the selector node that shows it. Every id from the new-product
 * list is looked up in the catalog's product infos, and the matching node is searched depth-first
 * from the root passed in. Ids with no product info are skipped.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

namespace Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

public class NewProductsModel
{
    private readonly IList<int> _newProductIds;
    private readonly IList<ProductInfo> _productInfos;
    private readonly IItemSelectorItemViewModel _rootNode;
    /// <summary>
    /// Keys are only products found by id; the value is null when no node under the root shows that
    /// product. A repeated id makes Dictionary.Add throw.
    /// </summary>
    public Dictionary<ProductInfo, IItemSelectorItemViewModel> NewProductsToNodes = new Dictionary<ProductInfo, IItemSelectorItemViewModel>();

    public NewProductsModel(IList<int> newProductIds, IList<ProductInfo> productInfos, IItemSelectorItemViewModel rootNode)
    {
        _productInfos = productInfos;
        _newProductIds = newProductIds;
        _rootNode = rootNode;

        InitializeNewProducts();
    }

    private void InitializeNewProducts()
    {
        foreach (int productId in _newProductIds)
        {
            var product = GetProduct(productId);
            if (product != null)
            {
                var node = GetNodeForProduct(_rootNode, product);
                NewProductsToNodes.Add(product, node);
            }
        }
    }

    private ProductInfo GetProduct(int productId)
    {
        foreach (ProductInfo product in _productInfos)
        {
            if (product.Id == productId)
            {
                return product;
            }
        }

        return null;
    }

    /// <summary>
    /// Pre-order search matching on Id, checking a node before its children and returning the first
    /// match.
    /// </summary>
    private IItemSelectorItemViewModel GetNodeForProduct(IItemSelectorItemViewModel node, ProductInfo productInfo)
    {
        var itemModel = node.ItemModel as ProductInfo;
        if (itemModel != null && itemModel.Id == productInfo.Id)
        {
            return node;
        }

        if (node.Children == null)
        {
            return null;
        }

        foreach (var item in node.Children)
        {
            IItemSelectorItemViewModel nodeForProduct = GetNodeForProduct(item, productInfo);
            if (nodeForProduct != null)
            {
                return nodeForProduct;
            }
        }

        return null;
    }
}

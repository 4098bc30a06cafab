using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

/// <summary>
/// A group of the catalog with its sub groups and products (those of the V16 format apart).
/// </summary>
public class ProductGroup
{
    public string Name { get; set; }

    public string ImageName { get; set; }

    public List<ProductGroup> ProductGroups { get; set; }

    public List<ProductInfo> ProductInfos { get; set; }

    public List<ProductInfo> ProductInfosV16 { get; set; }

    internal IEnumerable<ProductInfo> GetProductInfos()
    {
        return (ProductInfos ?? Enumerable.Empty<ProductInfo>())
            .Concat(ProductInfosV16 ?? Enumerable.Empty<ProductInfo>())
            .Concat((ProductGroups ?? Enumerable.Empty<ProductGroup>()).SelectMany(group => group.GetProductInfos()));
    }
}

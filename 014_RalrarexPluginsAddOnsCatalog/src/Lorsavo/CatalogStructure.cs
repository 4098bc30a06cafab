using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

/// <summary>
/// The content of a catalog's catalog.json: its product groups, the attributes shown as a
/// product's features, and the IO-Link device id of each product that has an IODD.
/// </summary>
public class CatalogStructure
{
    public List<ProductGroup> ProductGroups { get; set; } = new();

    /// <summary>
    /// The attributes whose values a product tile lists as its features, in this order.
    /// </summary>
    public List<ushort> FeatureAttributeIds { get; set; } = new();

    /// <summary>
    /// Product id to the IO-Link device id of its IODD (vendor Lorsavo).
    /// </summary>
    public Dictionary<int, int> IdToDeviceId { get; set; } = new();

    /// <summary>
    /// Every product of every group, the sub groups' included.
    /// </summary>
    public IEnumerable<ProductInfo> GetProductInfos()
    {
        return ProductGroups.SelectMany(group => group.GetProductInfos());
    }
}

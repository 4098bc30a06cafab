/*
 * Turns a product's attribute list into feature text lines, guided by the feature attribute ids of
 * whatever catalog the catalog manager holds at the moment Build is called, so installing another
 * catalog changes later results.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

/// <summary>
/// A product's features: the English values of the attributes the installed catalog names as
/// features, in that order, without their HTML tags.
/// </summary>
public class FeatureBuilder : IFeatureBuilder
{
    private const byte English = 1;

    private readonly ICatalogManager _catalogManager;

    public FeatureBuilder(ICatalogManager catalogManager)
    {
        _catalogManager = catalogManager;
    }

    public IEnumerable<string> Build(ProductInfo product)
    {
        var attributes = product?.DeviceModel?.Attributes;
        var featureIds = _catalogManager.Catalog?.CatalogStructure.FeatureAttributeIds;
        // A missing product, device model, attribute list, installed catalog or feature id list
        // gives no features instead of an exception.
        if (attributes == null || featureIds == null)
        {
            return Enumerable.Empty<string>();
        }

        // Feature ids drive the order: for ids [5, 2], attribute 5's English lines come before
        // attribute 2's; null values, entry lists and entries are skipped rather than failing.
        return featureIds
            .SelectMany(id => attributes.Where(attribute => attribute.ID == id))
            .SelectMany(attribute => attribute.Value ?? Enumerable.Empty<AttributeValue>())
            .Where(value => value.lang == English && value.Entry != null)
            .SelectMany(value => value.Entry)
            .Where(entry => entry?.Formatted != null)
            .Select(entry => entry.Formatted.RemoveHtmlTags())
            .ToList();
    }
}

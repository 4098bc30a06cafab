/*
 * Holds new product ids and a flag for them, created from an old and a new installed catalog.
 */
using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

public interface INewCatalogProductsProvider
{
    IList<int> NewProductIds { get; }
    bool HasNewProducts { get; }

    void CreateNewProducts(IInstalledCatalog oldCatalog, IInstalledCatalog newCatalog);
}

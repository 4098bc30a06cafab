using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Configuration;
using Ralrarex.Plugins.AddOns.Catalog.Configuration;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

/// <summary>
/// The products a catalog update brought: those of the new catalog that the old one lacked. They
/// are stored, so the catalog read at the next start shows them as new again until the next
/// update.
/// </summary>
public class NewCatalogProductsProvider : INewCatalogProductsProvider
{
    private readonly IConfigurationService _configurationService;

    public NewCatalogProductsProvider(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
    }

    public IList<int> NewProductIds { get; private set; } = new List<int>();

    public bool HasNewProducts => NewProductIds.Count > 0;

    public void CreateNewProducts(IInstalledCatalog oldCatalog, IInstalledCatalog newCatalog)
    {
        var configuration = _configurationService.GetConfig<CatalogConfiguration>();
        if (oldCatalog == null)
        {
            NewProductIds = configuration.NewProductIds ?? new List<int>();
            return;
        }

        var oldIds = oldCatalog.CatalogStructure.GetProductInfos().Select(product => product.Id).ToHashSet();
        NewProductIds = newCatalog.CatalogStructure.GetProductInfos()
            .Select(product => product.Id)
            .Where(id => !oldIds.Contains(id))
            .Distinct()
            .ToList();

        configuration.NewProductIds = NewProductIds;
        _configurationService.SetConfig(configuration);
    }
}

using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.DefaultData;
using Ralrarex.Plugins.AddOns.Catalog.Configuration;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

/// <summary>
/// Restores the catalog that came with the program: the catalog updates and the catalog's stored
/// settings (the products marked new, the time of the last check) are deleted.
/// </summary>
public class CatalogRestorer : IDataRestorer
{
    private readonly ICatalogManager _catalogManager;
    private readonly IConfigurationService _configurationService;

    public CatalogRestorer(ICatalogManager catalogManager, IConfigurationService configurationService)
    {
        _catalogManager = catalogManager;
        _configurationService = configurationService;
    }

    public string Name => "Product Catalog";

    public string Description => "Removes the catalog updates and the products marked new.";

    public Task Reset(CancellationToken cancellationToken)
    {
        _catalogManager.RemoveCatalogUpdates();
        if (_configurationService.HasConfig<CatalogConfiguration>())
        {
            _configurationService.RemoveConfig(_configurationService.GetConfig<CatalogConfiguration>());
        }

        return Task.CompletedTask;
    }
}

/*
 * CheckForUpdate asks the backend for its latest version, records the check time, and downloads
 * and installs the catalog only when that version is above the installed one. Every failure, from
 * the backend or the install, ends in the catch, is logged and shown to the user, and is not
 * rethrown.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Plugins.AddOns.Catalog.Configuration;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

/// <summary>
/// Brings the catalog up to date from the backend; the time of the check is stored. A failed check
/// is told to the user.
/// </summary>
public class CatalogUpdater : ICatalogUpdater
{
    private static readonly ILogger Logger = Logger<CatalogUpdater>.Create();

    private readonly ICatalogClient _catalogClient;
    private readonly ICatalogManager _catalogManager;
    private readonly IConfigurationService _configurationService;
    private readonly INotificationService _notificationService;

    public CatalogUpdater(ICatalogClient catalogClient, ICatalogManager catalogManager, IConfigurationService configurationService, INotificationService notificationService)
    {
        _catalogClient = catalogClient;
        _catalogManager = catalogManager;
        _configurationService = configurationService;
        _notificationService = notificationService;
    }

    public async Task CheckForUpdate()
    {
        try
        {
            var latest = await _catalogClient.GetLatestCatalogVersion();

            // The time is stored before the comparison, so a check that finds nothing new still
            // counts; a failed version query stores nothing.
            var configuration = _configurationService.GetConfig<CatalogConfiguration>();
            configuration.LastCatalogUpdateCheck = DateTime.Now;
            _configurationService.SetConfig(configuration);

            // No installed catalog counts as version 0.
            if (latest == null || latest.Version <= (_catalogManager.Catalog?.Version ?? 0))
            {
                return;
            }

            var catalogFile = await _catalogClient.DownloadLatestCatalog();
            if (catalogFile != null)
            {
                _catalogManager.InstallCatalog(catalogFile.FullName);
                // If installing throws, the downloaded file is left in place.
                catalogFile.Delete();
            }
        }
        catch (Exception e)
        {
            Logger.Error(e, "The catalog update failed.");
            _notificationService.NotifyError("Catalog update failed", e.Message);
        }
    }
}

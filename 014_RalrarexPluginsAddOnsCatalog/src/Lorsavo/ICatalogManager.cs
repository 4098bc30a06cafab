using System;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

/// <summary>
/// The installed product catalog; null until one is read. A catalog installed later replaces it
/// and raises InstalledCatalogChanged.
/// </summary>
public interface ICatalogManager
{
    IInstalledCatalog Catalog { get; }

    event EventHandler<CatalogChangedEventArgs> InstalledCatalogChanged;

    /// <summary>
    /// Installs a catalog file (catalog_yyyyMMdd.zip) and makes it the current catalog.
    /// </summary>
    void InstallCatalog(string catalogFile);

    /// <summary>
    /// Deletes the catalogs installed after the first one, which came with the program.
    /// </summary>
    void RemoveCatalogUpdates();
}

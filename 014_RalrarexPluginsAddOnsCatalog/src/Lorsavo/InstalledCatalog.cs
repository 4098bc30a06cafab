using System.Windows.Media.Imaging;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

/// <summary>
/// A catalog installed in its folder: the structure read from its catalog.json, the images beside
/// it.
/// </summary>
public class InstalledCatalog : IInstalledCatalog
{
    private readonly CatalogAssets _assets;

    public InstalledCatalog(int version, CatalogStructure catalogStructure, string directory)
    {
        Version = version;
        CatalogStructure = catalogStructure;
        _assets = new CatalogAssets(directory);
    }

    public int Version { get; }

    public CatalogStructure CatalogStructure { get; }

    public BitmapImage GetProductImage(ProductInfo catalogEntry) => _assets.GetImage(catalogEntry);

    public string GetGroupImagePath(ProductGroup group) => _assets.GetGroupImagePath(group);
}

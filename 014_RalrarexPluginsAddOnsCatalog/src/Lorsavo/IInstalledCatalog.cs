/*
 * Installed catalog contract with a version number, its structure, a product image lookup and a
 * group image path lookup.
 */
using System.Windows.Media.Imaging;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

public interface IInstalledCatalog
{
    int Version { get; }

    CatalogStructure CatalogStructure { get; }

    BitmapImage GetProductImage(ProductInfo catalogEntry);

    string GetGroupImagePath(ProductGroup group);
}

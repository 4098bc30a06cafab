using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

public interface IFeatureBuilder
{
    /// <summary>
    /// The feature lines a product tile lists.
    /// </summary>
    IEnumerable<string> Build(ProductInfo product);
}

using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

public interface ICatalogUpdater
{
    /// <summary>
    /// Asks the backend for its latest catalog and installs it when it is newer than the installed
    /// one.
    /// </summary>
    Task CheckForUpdate();
}

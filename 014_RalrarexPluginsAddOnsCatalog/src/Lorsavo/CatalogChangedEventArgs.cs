/*
 * Event data for a catalog change, carrying the installed catalog that was replaced and the one
 * that replaced it.
 */
using System;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo
{
    public class CatalogChangedEventArgs : EventArgs
    {
        public CatalogChangedEventArgs(IInstalledCatalog oldCatalog, IInstalledCatalog newCatalog)
        {
            OldCatalog = oldCatalog;
            NewCatalog = newCatalog;
        }

        public IInstalledCatalog OldCatalog { get; }

        public IInstalledCatalog NewCatalog { get; }
    }
}

/*
 * Creates a tile view model bound to dashboard actions and a source collection, optionally from
 * saved tile data.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface ITileViewModelFactory
    {
        ITileViewModel CreateViewModel(
                IDashboardActions dashboardActions, ITreeSourceCollection sourceCollection, TileData tileData = null);
    }
}

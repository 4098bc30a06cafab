/*
 * Builds a mapper that reassigns the given tiles with inactive sources to sources from the
 * supplied tree collection.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public interface IInactiveSourceTilesMapperFactory
    {
        IInactiveSourceTilesMapper Create(ITileViewModel[] inactiveSourceTiles, ITreeSourceCollection sourceCollection);
    }
}

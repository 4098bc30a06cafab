/*
 * Creates InactiveSourceTilesMapper instances for a given set of inactive tiles and a source
 * collection. Every mapper it creates gets the threshold given to this factory and its own new
 * signal and IODD parameter mapper factories.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public class InactiveSourceTilesMapperFactory : IInactiveSourceTilesMapperFactory
    {
        private readonly double _matchPercentageThreshold;

        public InactiveSourceTilesMapperFactory(double matchPercentageThreshold)
        {
            _matchPercentageThreshold = matchPercentageThreshold;
        }

        public IInactiveSourceTilesMapper Create(
            ITileViewModel[] inactiveSourceTiles,
            ITreeSourceCollection sourceCollection)
        {
            // A new mapper is built on each call, so each one computes and caches its own results.
            return new InactiveSourceTilesMapper(
                new SignalMapperFactory(),
                new IoddParameterMapperFactory(),
                inactiveSourceTiles,
                sourceCollection,
                _matchPercentageThreshold);
        }
    }
}

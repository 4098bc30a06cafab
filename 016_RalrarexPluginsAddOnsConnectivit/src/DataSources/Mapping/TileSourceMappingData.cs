/*
 * Pairs a mapping result with the tiles it belongs to, storing both unchanged.
 */
using Ralrarex.Common.Utils.Mapping;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public class TileSourceMappingData<T> : ITileSourceMappingData<T> where T : ITileContentSource
    {
        public TileSourceMappingData(IMappingResult<T> mappingResult, ITileViewModel[] tiles)
        {
            MappingResult = mappingResult;
            Tiles = tiles;
        }

        public IMappingResult<T> MappingResult { get; }

        public ITileViewModel[] Tiles { get; }
    }
}

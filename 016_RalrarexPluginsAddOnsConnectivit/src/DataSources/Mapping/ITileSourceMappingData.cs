/*
 * Pairs a mapping result with the tiles it affects; it is covariant, so signal or parameter data
 * converts to ITileContentSource data.
 */
using Ralrarex.Common.Utils.Mapping;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public interface ITileSourceMappingData<out T> where T : ITileContentSource
    {
        IMappingResult<T> MappingResult { get; }
        ITileViewModel[] Tiles { get; }
    }
}

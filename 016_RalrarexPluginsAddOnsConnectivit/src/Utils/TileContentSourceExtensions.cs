/*
 * Connects content sources and tiles: it builds the persisted data for a new tile, flattens a
 * source tree into one list, and finds the sensor a source belongs to.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;
using DevExpress.Xpf.LayoutControl;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils
{
    public static class TileContentSourceExtensions
    {
        /// <summary>
        /// New tiles are small and keep the default row and column of 0. They link back to the
        /// source only through Indicator.SourceId, which GetSourceById can resolve later.
        /// </summary>
        public static TileData GetTileData(this ITileContentSource source) => new TileData(typeof(TileViewModel))
        {
            Size = TileSize.Small, // default size
            Title = source.Name,
            ValueTypeName = source.ValueType.Name,
            Indicator = new IndicatorPersistentData
            {
                SourceId = source.Id,
            },
        };

        public static IList<ITileContentSource> GetFlatListOfSources(
            this IEnumerable<ITileContentSource> rootNodes) =>
            rootNodes
                .SelectMany(x => x.GetSelfAndDescendants(n => n.Children))
                .ToList();

        /// <summary>
        /// Checks the source first and then each parent in turn. The first one that implements
        /// IHaveSensor supplies the sensor; if none does, the result is null.
        /// </summary>
        public static ISensor GetSensor(this ITileContentSource source) =>
            source
                .GetSelfAndAncestors(x => x.Parent)
                .FirstOfType<IHaveSensor>()
                ?.Sensor;
    }
}

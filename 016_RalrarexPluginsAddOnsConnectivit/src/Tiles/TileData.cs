/*
 * Persisted description of one tile: its look, title, value type, indicator, configuration, size
 * and grid position.
 */
using System;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using DevExpress.Xpf.LayoutControl;
using Newtonsoft.Json;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles
{
    public class TileData : PersistentData
    {
        public string BackgroundBrush { get; set; }

        public PersistentData Configuration { get; set; }

        public IndicatorPersistentData Indicator { get; set; }

        public TileSize Size { get; set; }

        public string Title { get; set; }

        public string ValueTypeName { get; set; }

        /// <summary>
        /// Spans follow Size. Large gives 2 rows by 2 columns, ExtraLarge gives 2 rows by 4
        /// columns, and any other size gives 1 by 1. Both spans are computed and have no setters.
        /// </summary>
        public int RowSpan => Size == TileSize.Large || Size == TileSize.ExtraLarge ? 2 : 1;

        public int ColumnSpan => Size == TileSize.Large ? 2 : Size == TileSize.ExtraLarge ? 4 : 1;

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }

        [JsonConstructor]
        public TileData()
        { // Used by Json deserialisation
        }

        public TileData(TileSize size)
        {
            Size = size;
        }

        public TileData(Type viewModelType)
            : base(viewModelType)
        { }
    }
}

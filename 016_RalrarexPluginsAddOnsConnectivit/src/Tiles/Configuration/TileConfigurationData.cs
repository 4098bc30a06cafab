/*
 * A persistable set of public fields describing a tile's configuration: title, color choices,
 * size, grid position, content source, indicator and its configuration. The parameterless
 * constructor is the one Json.NET uses when deserializing, and the other hands the owning view
 * model type to the PersistentData base.
 */
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using DevExpress.Xpf.LayoutControl;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration
{
	public class TileConfigurationData : PersistentData
	{
		public string Title;
		public IEnumerable<Brush> Brushes;
		public IIndicatorConfigurationViewModel IndicatorConfiguration;
		public Brush SelectedColor;
		public IIndicatorViewModel SelectedIndicator;
		public TileSize SelectedSize;
		public ITileContentSource SelectedTileContentSource;
		public IEnumerable<ITileContentSource> SourceMenu;
		public int Row;
		public int Column;

		[JsonConstructor]
		public TileConfigurationData() { }

		public TileConfigurationData(Type viewModelType) : base(viewModelType) { }
	}
}

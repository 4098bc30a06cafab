/*
 * Dialog for configuring a tile, built from three tabs: data source, indicator selection and
 * appearance. The constructor copies the tile's state into a TileConfigurationData that all three
 * tabs share and then wires change forwarding. A new source rebuilds the indicator list and the
 * title, while a new indicator and appearance edits are written straight to the tile. Tile size
 * and indicator changes flow back to the appearance tab. Edits therefore reach the tile while the
 * dialog is open. GetPersistentData refreshes part of the copy from the tile before returning it.
 */
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using System;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration
{
	public class TileConfigurationViewModel : Screen, IDialogContent
	{
		private readonly AppearanceViewModel _appearanceVm;
		private readonly TileConfigurationData _data;
		private readonly DataSourceViewModel _dataSourceVm;
		private readonly IIndicatorSelectionViewModel _indicatorSelectionVm;

		private readonly PropertyChangedDistributor _pcdTabBar;
		private readonly PropertyChangedDistributor _pcdDataSource;
		private readonly PropertyChangedDistributor _pcdIndicatorSelection;
		private readonly PropertyChangedDistributor _pcdAppearance;
		private readonly PropertyChangedDistributor _pcdTile;

		private PropertyChangedBase _selectedViewModel;

		public TileConfigurationViewModel(ITileViewModel tile, IIndicatorManager indicatorManager, IDashboardActions dashboardActions, IWindowManager windowManager,
			bool skipDataSourceSelection)
		{
			if (indicatorManager is null)
				throw new ArgumentNullException(nameof(indicatorManager));
			Tile = tile ?? throw new ArgumentNullException(nameof(tile));

			// The tile's indicator and its configuration are captured here; GetPersistentData does
			// not refresh these.
			_data = new TileConfigurationData(GetType())
			{
				Title = tile.Title,
				SelectedSize = tile.Size,
				SelectedColor = tile.BackgroundBrush,
				Brushes = tile.Brushes,
				SourceMenu = tile.SourceCollection.GetHierarchicalSourceCollection(),
				SelectedTileContentSource = tile.TileContentSource,
				SelectedIndicator = tile.Indicator,
				IndicatorConfiguration = tile.Indicator?.Configuration,
				Row = tile.RowIndex,
				Column = tile.ColumnIndex,
			};
			_dataSourceVm = new DataSourceViewModel(_data);
			_indicatorSelectionVm = indicatorManager.CreateIndicatorSelectionViewModel(_data, dashboardActions, windowManager);
			_appearanceVm = new AppearanceViewModel(_data, dashboardActions);

			TabBarVm = new TabBarViewModel();
			TabBarVm.AddTab(new TabViewModel(_dataSourceVm));
			TabBarVm.AddTab(new TabViewModel(_indicatorSelectionVm));
			TabBarVm.AddTab(new TabViewModel(_appearanceVm));
			_pcdTabBar = new PropertyChangedDistributor(TabBarVm);
			// SelectedViewModel follows the tab bar; the cast yields null for a tab item that is
			// not a PropertyChangedBase.
			_pcdTabBar.Add(nameof(TabBarViewModel.SelectedTab), () => SelectedViewModel = TabBarVm.SelectedTab.TabItem as PropertyChangedBase);

			_pcdDataSource = new PropertyChangedDistributor(_dataSourceVm);
			_pcdDataSource.Add(nameof(DataSourceViewModel.SelectedTileContentSource), OnContentSourceChanged);

			_pcdIndicatorSelection = new PropertyChangedDistributor(_indicatorSelectionVm);
			_pcdIndicatorSelection.Add(nameof(IndicatorSelectionViewModel.SelectedIndicator), OnIndicatorChanged);

			_pcdAppearance = new PropertyChangedDistributor(_appearanceVm);
			_pcdAppearance.Add(nameof(AppearanceViewModel.Title), () => Tile.Title = _appearanceVm.Title);
			_pcdAppearance.Add(nameof(AppearanceViewModel.Size), () => Tile.Size = _appearanceVm.Size);
			_pcdAppearance.Add(nameof(AppearanceViewModel.Brush), () => Tile.BackgroundBrush = _appearanceVm.Brush);

			_pcdTile = new PropertyChangedDistributor(Tile);
			_pcdTile.Add(nameof(TileViewModel.Size), () => _appearanceVm.Size = Tile.Size);
			_pcdTile.Add(nameof(TileViewModel.Indicator), () => _appearanceVm.Indicator = Tile.Indicator);

			// Runs after the forwarding is wired, so the indicator Init selects raises
			// SelectedIndicator and is written to the tile and then passed on to the appearance
			// tab.
			InitializeContentSource();
			// Fills a title from the source only when the appearance tab has none.
			InititalizeTitle();

			// With skipDataSourceSelection the dialog opens on the indicator tab instead of the
			// data source tab.
			ITabItem selectedTab = !skipDataSourceSelection ? _dataSourceVm : _indicatorSelectionVm;
			TabBarVm.SelectedTab = TabBarVm.Tabs.FirstOrDefault(t => t.TabItem == selectedTab);
		}


		public TabBarViewModel TabBarVm { get; }

		public PropertyChangedBase SelectedViewModel
		{
			get { return _selectedViewModel; }
			private set
			{
				_selectedViewModel = value;
				NotifyOfPropertyChange();
			}
		}

		public ITileViewModel Tile { get; }

		/// <summary>
		/// Deactivation disposes the forwarders and child view models, so this instance is not
		/// meant to be shown again.
		/// </summary>
		public void OnDeactivate()
		{
			Dispose();
		}

		public void Dispose()
		{
			_pcdTabBar.Dispose();
			_pcdDataSource.Dispose();
			_pcdIndicatorSelection.Dispose();
			_pcdAppearance.Dispose();
			_pcdTile.Dispose();
			_appearanceVm?.Dispose();
			(_indicatorSelectionVm as IDisposable)?.Dispose();
			TabBarVm?.Dispose();
		}

		/// <summary>
		/// Title, indicator and configuration are not refreshed here; they keep the values set in
		/// the constructor or written by the tabs that share the same data object.
		/// </summary>
		public TileConfigurationData GetPersistentData()
		{
			_data.SelectedSize = Tile.Size;
			_data.SelectedColor = Tile.BackgroundBrush;
			_data.Brushes = Tile.Brushes;
			_data.SourceMenu = Tile.SourceCollection.GetHierarchicalSourceCollection();
			_data.SelectedTileContentSource = Tile.TileContentSource;
			return _data;
		}

		private void OnContentSourceChanged()
		{
			// Init runs first so the title is derived from the indicator chosen for the new
			// source.
			InitializeContentSource();
			UpdateTitle();
		}

		private void InititalizeTitle()
		{
			if (_appearanceVm.Title is null)
				UpdateTitle();
		}

		private void UpdateTitle()
		{
			string newTitle = GetTitleFromContentSource();
			_appearanceVm.UpdateTitle(newTitle);
		}

		/// <summary>
		/// With a source named "CPU" and a chart indicator selected this returns "CPU over Time";
		/// with no source and a chart it returns " over Time", since null concatenates as empty.
		/// </summary>
		private string GetTitleFromContentSource()
		{
			string res = _dataSourceVm.SelectedTileContentSource?.Name;
			if (_indicatorSelectionVm.SelectedIndicator?.GetType() == typeof(ChartIndicatorViewModel))
				res += " over Time";
			return res;
		}

		private void InitializeContentSource()
		{
			// The tile's current indicator is offered as the preselection, so it is kept when it
			// was built for this source; otherwise the created indicators from the old list are
			// disposed.
			_indicatorSelectionVm.Init(_dataSourceVm.SelectedTileContentSource, Tile.Indicator);
			Tile.TileContentSource = _dataSourceVm.SelectedTileContentSource;
		}

		private void OnIndicatorChanged()
		{
			Tile.Indicator = _indicatorSelectionVm.SelectedIndicator;
		}
	}
}

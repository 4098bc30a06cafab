/*
 * Builds tile view models. The indicator manager, tile color source and window manager arrive once
 * through the constructor. They are handed to every new TileViewModel together with each call's
 * dashboard actions and source collection.
 */
using Caliburn.Micro;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles
{
    /// <summary>
    /// Makes the tiles of a dashboard, empty or from saved data.
    /// </summary>
    public class TileViewModelFactory : ITileViewModelFactory
    {
        private readonly IIndicatorManager _indicatorManager;
        private readonly ITileColorSource _tileColorSource;
        private readonly IWindowManager _windowManager;

        public TileViewModelFactory(IIndicatorManager indicatorManager, ITileColorSource tileColorSource, IWindowManager windowManager)
        {
            _indicatorManager = indicatorManager;
            _tileColorSource = tileColorSource;
            _windowManager = windowManager;
        }

        /// <summary>
        /// Each call returns a new instance. tileData is passed on as given, so leaving it out
        /// passes null.
        /// </summary>
        public ITileViewModel CreateViewModel(IDashboardActions dashboardActions, ITreeSourceCollection sourceCollection, TileData tileData = null)
        {
            return new TileViewModel(dashboardActions, sourceCollection, _indicatorManager, _tileColorSource, _windowManager, tileData);
        }
    }
}

/*
 * Entry point for indicators: it builds the selection view model for a tile's configuration and
 * creates an indicator either for a single source or from a source collection plus persisted data.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface IIndicatorManager
    {
        IIndicatorSelectionViewModel CreateIndicatorSelectionViewModel(
                TileConfigurationData data, IDashboardActions dashboardActions, IWindowManager windowManager);

        /// <summary>
        /// Gets valid <see cref="IIndicatorViewModel"/> or null.
        /// </summary>
        /// <returns><see cref="IIndicatorViewModel"/> or null</returns>
        IIndicatorViewModel CreateIndicator(ITileContentSource source, IndicatorPersistentData data = null);

        /// <summary>
        /// Unlike the single-source overload, the persisted data has no default value here.
        /// </summary>
        IIndicatorViewModel CreateIndicator(IContentSourceCollection sourceCollection, IndicatorPersistentData data);
    }
}

/*
 * Creates the indicator selection view model for a tile's configuration data, with the dashboard's
 * actions and a window manager.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface IIndicatorSelectionViewModelFactory
    {
        IIndicatorSelectionViewModel Create(TileConfigurationData data, IDashboardActions dashboardActions,
                                            IWindowManager windowManager);
    }
}

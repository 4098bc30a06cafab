/*
 * An indicator with no configuration of its own whose single action asks the dashboard to add a
 * new tile.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators;

public class AddTileIndicatorViewModel : IndicatorViewModel
{
    /// <summary>
    /// Set once in the constructor and used only to forward AddNewTile.
    /// </summary>
    private readonly IDashboardViewModel _dashboard;

    public AddTileIndicatorViewModel(IDashboardViewModel dashboard, IndicatorConstructionParameters parameters) : base(parameters)
    {
        _dashboard = dashboard;
    }

    public void AddNewTile()
    {
        _dashboard.AddNewTile();
    }    
}

/*
 * Creates indicator selection view models, handing each one the shared indicator view model
 * factory together with the tile configuration, dashboard actions and window manager given for
 * that call.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

public class IndicatorSelectionViewModelFactory : IIndicatorSelectionViewModelFactory
{
	private readonly IIndicatorViewModelFactory _indicatorFactory;

	public IndicatorSelectionViewModelFactory(IIndicatorViewModelFactory indicatorFactory)
	{
		_indicatorFactory = indicatorFactory;
	}

	public IIndicatorSelectionViewModel Create(TileConfigurationData data, IDashboardActions dashboardActions, IWindowManager windowManager)
	{
		return new IndicatorSelectionViewModel(_indicatorFactory, data, dashboardActions, windowManager);
	}
}

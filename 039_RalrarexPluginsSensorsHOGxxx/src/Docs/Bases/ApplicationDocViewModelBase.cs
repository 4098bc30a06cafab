/*
 * Supplies the shared base for the application document view model: it passes its four services on
 * to ChartDocViewModelBase and fixes the document's sort position and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;

/// <summary>
/// ViewModel class for the application doc
/// </summary>
public abstract class ApplicationDocViewModelBase : ChartDocViewModelBase
{
	protected ApplicationDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator, IChartConfigurationManager chartConfigManager)
		: base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator, chartConfigManager)
	{
	}

	/// <summary>
	/// An index of 0 sorts this document ahead of the electrical interface document, which reports
	/// 1.
	/// </summary>
	public override int SortingIndex => 0;

	public override string DisplayName => DocTitles.Application;
}

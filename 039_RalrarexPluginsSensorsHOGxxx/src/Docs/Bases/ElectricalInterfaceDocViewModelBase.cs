/*
 * Supplies the shared base for the electrical interface document view model, which sets up a
 * position chart and a speed chart when the base class asks it to initialize its document
 * components.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;

/// <summary>
/// ViewModel class for Electrical interface doc
/// </summary>
public abstract class ElectricalInterfaceDocViewModelBase : ChartDocViewModelBase
{
	protected ElectricalInterfaceDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator, IChartConfigurationManager chartConfigManager)
		: base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator, chartConfigManager)
	{
	}

	/// <summary>
	/// Sorts right after the application document, whose index is 0.
	/// </summary>
	public override int SortingIndex => 1;

	public override string DisplayName => DocTitles.Encoder;

	/// <inheritdoc />
	protected override void InitializeDeviceDocComponents()
	{
		this.InitializeCharts();
	}

	private void InitializeCharts()
	{
		// The position chart is added and given its data source first, followed by the speed
		// chart, which is also passed -100 and 100.
		this.AddPositionValueOverTimeChart("Position Value over Time");
		this.CreatePositionValueDataSource();
		this.AddSpeedValueOverTimeChart("Speed Value over Time", -100f, 100f);
		this.CreateSpeedValueDataSource();
	}
}

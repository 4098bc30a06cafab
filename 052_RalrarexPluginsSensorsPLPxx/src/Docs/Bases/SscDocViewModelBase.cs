/*
 * Adds a binary state-over-time chart for a switching signal channel on top of the level charts of
 * ChartDocViewModelBase. Derived classes supply the state signal and the chart-setting key. The
 * new chart's time controls are bound in both directions to those of the measurement chart.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Bases;

public abstract class SscDocViewModelBase : ChartDocViewModelBase
{
	/// <summary>
	/// A separate copy is kept because the base class field is private.
	/// </summary>
	private readonly IChartAreaFactory _chartAreaFactory;

	private IBinaryLineOverTimeChartAreaViewModel _sscBinaryLineChartAreaVm;

	public override int SortingIndex => 10;

	protected virtual string SscBinaryChartTitle => base.DisplayName;

	protected SscDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
		: base(deviceModelManager, chartAreaFactory)
	{
		_chartAreaFactory = chartAreaFactory;
	}

	protected abstract IStateSignal GetSscStateSignal();

	protected abstract ChartKeys GetSscChartKey();

	protected override void InitializeDeviceDocComponents()
	{
		// The base runs first so that MeasurementValueChart already exists when it is bound below.
		base.InitializeDeviceDocComponents();
		InitializeCharts();
	}

	protected override void AddValueOverTimeGraphsToCharts()
	{
		base.AddValueOverTimeGraphsToCharts();
		BinaryOverTimeSignalDataSource dataSource = new BinaryOverTimeSignalDataSource(GetSscStateSignal());
		// The graph is labeled with SscBinaryChartTitle, which is DocTitles.Switch1 for channel 1.
		_sscBinaryLineChartAreaVm.SetGraph(SscBinaryChartTitle, dataSource, SignalColors.AlertColor);
	}

	private void InitializeCharts()
	{
		ChartTitle chartTitle = new ChartTitle($"{SscBinaryChartTitle} State over Time");
		IChartSettingSelector chartSettingSelector = CreateChartSettingSelector(GetSscChartKey());
		_sscBinaryLineChartAreaVm = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitle, chartSettingSelector));
		// When the measurement chart is disabled, the second argument is null.
		ChartUtils.BindFunctionOfTimeControlsReciprocal(_sscBinaryLineChartAreaVm as IHaveTimeControls, MeasurementValueChart as IHaveTimeControls);
	}
}

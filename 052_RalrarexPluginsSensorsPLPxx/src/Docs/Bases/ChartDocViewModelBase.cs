/*
 * Builds the time charts for a level sensor document: a measurement-value chart and an
 * analog-output-current chart, each created only when its flag allows.
 * InitializeDeviceDocComponents creates the charts and subscribes to the filling-level unit and
 * rod length parameters. AddValueOverTimeGraphsToCharts then feeds device signals into them. Each
 * unit or rod length change re-reads the Y-axis unit and range from the device model.
 * ActivateContent and DeactivateContent attach and detach those two subscriptions, and
 * DisposeDeviceDocComponents removes them.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PLPxx.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Bases;

public abstract class ChartDocViewModelBase : DeviceDocBaseViewModel<PLPxxDeviceModelBase>
{
	private readonly IChartAreaFactory _chartAreaFactory;

	/// <summary>
	/// Holds Unit.None at construction, so the measurement chart is created without a unit until
	/// UpdateMeasurementValueChart reads the unit parameter.
	/// </summary>
	private Unit _currentUnit = Unit.None;

	private IRodLengthParameter? _rodLengthParameter;

	private IFillingLevelUnitParameter? _unitParameter;

	/// <summary>
	/// Assigned in InitializeCharts only when AnalogOutputChartEnabled is true; otherwise it stays
	/// null.
	/// </summary>
	protected ILineOverTimeChartAreaViewModel AnalogOutputChart;

	/// <summary>
	/// Assigned in InitializeCharts only when MeasurementValueChartEnabled is true; otherwise it
	/// stays null and derived classes must check it.
	/// </summary>
	protected ILineOverTimeChartAreaViewModel MeasurementValueChart;

	protected ChartDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
		: base(deviceModelManager)
	{
		_chartAreaFactory = chartAreaFactory;
	}

	protected virtual bool IsMonitoring => false;

	/// <summary>
	/// Read separately by InitializeCharts, AddValueOverTimeGraphsToCharts and ActivateContent, so
	/// an override must return the same value each time or a graph is added to a chart that was
	/// never created.
	/// </summary>
	protected virtual bool MeasurementValueChartEnabled => true;

	protected virtual bool AnalogOutputChartEnabled => false;

	protected override void ActivateContent()
	{
		base.ActivateContent();
		if (!MeasurementValueChartEnabled)
		{
			return;
		}
		if (_unitParameter != null)
		{
			// Removing before adding leaves exactly one handler whether or not DeactivateContent
			// ran after InitializeCharts subscribed. A bare += would stack handlers and redraw the
			// axis once per extra copy.
			_unitParameter.ValueChanged -= UnitParameterOnValueChanged;
			_unitParameter.ValueChanged += UnitParameterOnValueChanged;
		}
		if (_rodLengthParameter != null)
		{
			_rodLengthParameter.ValueChanged -= RodLengthParameter_ValueChanged;
			_rodLengthParameter.ValueChanged += RodLengthParameter_ValueChanged;
		}
		// Changes made while the document was inactive were not observed, so the axis is refreshed
		// on every activation.
		UpdateMeasurementValueChart();
	}

	protected override void DeactivateContent()
	{
		base.DeactivateContent();
		DisposeParameterSubscriptions();
	}

	protected override void InitializeDeviceDocComponents()
	{
		InitializeCharts();
	}

	protected override void DisposeDeviceDocComponents()
	{
		DisposeParameterSubscriptions();
		base.DisposeDeviceDocComponents();
	}

	protected override void AddValueOverTimeGraphsToCharts()
	{
		if (MeasurementValueChartEnabled)
		{
			NumericSignalOverTimeDataSource dataSource = new NumericSignalOverTimeDataSource(base.DeviceModel.GetSignal<IMeasurementValueSignal>());
			MeasurementValueChart.AddGraph("Level", dataSource, SignalColors.OverTimeValueColor);
		}
		if (AnalogOutputChartEnabled)
		{
			NumericSignalOverTimeDataSource outputCurrentDataSource = new NumericSignalOverTimeDataSource(base.DeviceModel.GetSignal<IOutputCurrentSignal>());
			AnalogOutputChart.AddGraph("Current", outputCurrentDataSource, SignalColors.OverTimeValueColor);
		}
	}

	private void DisposeParameterSubscriptions()
	{
		if (_unitParameter != null)
		{
			_unitParameter.ValueChanged -= UnitParameterOnValueChanged;
		}
		if (_rodLengthParameter != null)
		{
			_rodLengthParameter.ValueChanged -= RodLengthParameter_ValueChanged;
		}
	}

	private void InitializeCharts()
	{
		if (MeasurementValueChartEnabled)
		{
			// The 0.0–1.0 axis range and the unit given here are overwritten by the
			// UpdateMeasurementValueChart call at the end of this block.
			MeasurementValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(new ChartTitle("Measurement value over Time"), new ChartAxisConfig("Level", _currentUnit, 0.0, 1.0), CreateChartSettingSelector(ChartKeys.MeasurementValue)));
			_unitParameter = base.DeviceModel.GetParameter<IFillingLevelUnitParameter>();
			_unitParameter.ValueChanged += UnitParameterOnValueChanged;
			_rodLengthParameter = base.DeviceModel.GetParameter<IRodLengthParameter>();
			_rodLengthParameter.ValueChanged += RodLengthParameter_ValueChanged;
			UpdateMeasurementValueChart();
		}
		if (AnalogOutputChartEnabled)
		{
			// The current axis is fixed in milliamperes, spanning the device model's analog output
			// range.
			AnalogOutputChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(new ChartTitle("Analog Output over Time"), new ChartAxisConfig("Current", Unit.Milliampere, base.DeviceModel.AnalogOutputRangeMin, base.DeviceModel.AnalogOutputRangeMax), CreateChartSettingSelector(ChartKeys.AnalogOutput)));
		}
	}

	private void RodLengthParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
	{
		UpdateMeasurementValueChart();
	}

	private void UnitParameterOnValueChanged(object? sender, ValueChangedEventArgs<object> e)
	{
		UpdateMeasurementValueChart();
	}

	private void UpdateMeasurementValueChart()
	{
		// ActualStateFlag is cast directly to Unit, so the parameter's state flags must use the
		// same numbering as the Unit enum.
		_currentUnit = (Unit)_unitParameter.ActualStateFlag;
		MeasurementValueChart.AxisYUnit = _currentUnit;
		// The range is fetched again on every unit or rod length change instead of being cached.
		var (min, max) = base.DeviceModel.GetMeasurementRange();
		MeasurementValueChart.SetAxisYRangeByCode(min, max);
	}
}

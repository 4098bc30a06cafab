/*
 * Drives a single line-over-time chart for a DFON device document. It plots the measurement
 * signal, takes the Y-axis unit from the display output unit parameter and the Y-axis range from
 * the output-current minimum and maximum, and shows limit sliders only in the display-conversion
 * mode. InitializeCharts caches the mode, warnings-enable and output-current parameters,
 * subscribes to their changes and creates the chart. The change handlers then rebuild the unit,
 * range and sliders from that cached state. CheckSliderAssignment chooses between no sliders, the
 * two error sliders, or all four warning and error sliders, and disposal removes the subscriptions
 * before dropping the chart reference.
 */
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Plugins.Sensors.DFON.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.DFON.Docs.Bases;

public abstract class DisplayDocViewModelBase : ChartDocBaseViewModel<DfonDeviceModelBase>
{
	/// <summary>
	/// Read only when slider configs are built, so a change reaches existing sliders only after
	/// CheckSliderAssignment rebuilds them.
	/// </summary>
	public bool IsMonitoring { get; set; }

	protected ILogger _logger = Logger<DisplayDocViewModelBase>.Create();

	/// <summary>
	/// This and the other parameter fields are filled by InitializeCharts and stay null until it
	/// runs.
	/// </summary>
	private DataDisplayModeParameter _dataDisplayModeParameter;

	/// <summary>
	/// Set by InitializeCharts and cleared on disposal. The graph and slider-building methods
	/// return early while it is null, but the handlers and CheckSliderAssignment use it without a
	/// check.
	/// </summary>
	protected ILineOverTimeChartAreaViewModel _displayValueChart;

	private OutputCurrentMaxParameter _outputCurrentMaxParameter;

	private OutputCurrentMinParameter _outputCurrentMinParameter;

	private VirtualWarningsEnableParameter _warningsEnableParameter;

	protected DisplayDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
		: base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
	{
	}

	/// <summary>
	/// Unsubscribes the mode and warnings handlers before the base dispose. The output-current
	/// limit handlers are unsubscribed here as well.
	/// </summary>
	protected override void DisposeDeviceDocComponents()
	{
		DataDisplayModeParameter dataDisplayModeParameter = _dataDisplayModeParameter;
		if (dataDisplayModeParameter != null)
		{
			dataDisplayModeParameter.UnsubscribeValueChanged(DataDisplayModeParameterOnValueChanged);
		}
		VirtualWarningsEnableParameter warningsEnableParameter = _warningsEnableParameter;
		if (warningsEnableParameter != null)
		{
			warningsEnableParameter.UnsubscribeValueChanged(WarningsEnableParameterOnValueChanged);
		}
		_outputCurrentMinParameter?.UnsubscribeValueChanged(OnLimitChanged);
		_outputCurrentMaxParameter?.UnsubscribeValueChanged(OnLimitChanged);
		// Cleared only after every handler has been removed, so a late value change cannot reach a
		// null chart through them.
		_displayValueChart = null;
		base.DisposeDeviceDocComponents();
	}

	/// <summary>
	/// Runs the same setup as InitializeDeviceDocComponents; chartKey is not read.
	/// </summary>
	protected void InitializeMeasurementValueChart(Enum chartKey)
	{
		InitializeCharts();
	}

	protected override void AddValueOverTimeGraphsToCharts()
	{
		if (_displayValueChart == null)
		{
			return;
		}
		// The graph plots the measurement value signal against time, not a display parameter.
		NumericSignalOverTimeDataSource numericSignalOverTimeDataSource = new NumericSignalOverTimeDataSource(base.DeviceModel.GetSignal<MeasurementValueSignal>(), 1.0);
		_displayValueChart.AddGraph("Measurement Value over Time", numericSignalOverTimeDataSource, SignalColors.OverTimeValueColor);
	}

	protected override void InitializeDeviceDocComponents()
	{
		InitializeCharts();
	}

	protected override void AddChartSlidersToCharts()
	{
		base.AddChartSlidersToCharts();
		// Requires InitializeCharts to have run, because CheckSliderAssignment reads the cached
		// mode parameter without a null check.
		CheckSliderAssignment();
	}

	protected void AddErrorsSliders()
	{
		if (_displayValueChart == null)
		{
			return;
		}
		CalculatedDisplayErrorHighLimitParameter parameter = base.DeviceModel.GetParameter<CalculatedDisplayErrorHighLimitParameter>();
		CalculatedDisplayErrorLowLimitParameter parameter2 = base.DeviceModel.GetParameter<CalculatedDisplayErrorLowLimitParameter>();
		// Builds only the error pair: the low slider is bounded above by the high limit, and the
		// high slider is bounded below by the low limit.
		ChartSliderConfig sliderConfig = new ChartSliderConfig
		{
			UpperLimitParameters = new List<INumericParameter> { parameter },
			Orientation = SliderOrientation.Horizontal,
			Title = "Error low limit",
			Parameter = parameter2,
			IsReadOnly = IsMonitoring,
			Color = SignalColors.AlertColor
		};
		ChartSliderConfig sliderConfig2 = new ChartSliderConfig
		{
			LowerLimitParameters = new List<INumericParameter> { parameter2 },
			Orientation = SliderOrientation.Horizontal,
			Title = "Error high limit",
			Parameter = parameter,
			IsReadOnly = IsMonitoring,
			Color = SignalColors.AlertColor
		};
		_displayValueChart.AddSlider(sliderConfig);
		_displayValueChart.AddSlider(sliderConfig2);
	}

	protected void AddSliders()
	{
		if (_displayValueChart != null)
		{
			CalculatedDisplayErrorHighLimitParameter parameter = base.DeviceModel.GetParameter<CalculatedDisplayErrorHighLimitParameter>();
			CalculatedDisplayWarningHighLimitParameter parameter2 = base.DeviceModel.GetParameter<CalculatedDisplayWarningHighLimitParameter>();
			CalculatedDisplayWarningLowLimitParameter parameter3 = base.DeviceModel.GetParameter<CalculatedDisplayWarningLowLimitParameter>();
			CalculatedDisplayErrorLowLimitParameter parameter4 = base.DeviceModel.GetParameter<CalculatedDisplayErrorLowLimitParameter>();
			// Each slider lists every limit above it as an upper bound and every limit below it as
			// a lower bound. Together these encode the order error low, warning low, warning high,
			// error high.
			ChartSliderConfig sliderConfig = new ChartSliderConfig
			{
				UpperLimitParameters = new List<INumericParameter> { parameter3, parameter2, parameter },
				Orientation = SliderOrientation.Horizontal,
				Title = "Error low limit",
				Parameter = parameter4,
				IsReadOnly = IsMonitoring,
				Color = SignalColors.AlertColor
			};
			// The warning sliders set no Color, unlike the error sliders, which use AlertColor.
			ChartSliderConfig sliderConfig2 = new ChartSliderConfig
			{
				UpperLimitParameters = new List<INumericParameter> { parameter2, parameter },
				LowerLimitParameters = new List<INumericParameter> { parameter4 },
				Orientation = SliderOrientation.Horizontal,
				Title = "Warning low limit",
				Parameter = parameter3,
				IsReadOnly = IsMonitoring
			};
			ChartSliderConfig sliderConfig3 = new ChartSliderConfig
			{
				UpperLimitParameters = new List<INumericParameter> { parameter },
				LowerLimitParameters = new List<INumericParameter> { parameter3, parameter4 },
				Orientation = SliderOrientation.Horizontal,
				Title = "Warning high limit",
				Parameter = parameter2,
				IsReadOnly = IsMonitoring
			};
			ChartSliderConfig sliderConfig4 = new ChartSliderConfig
			{
				LowerLimitParameters = new List<INumericParameter> { parameter2, parameter3, parameter4 },
				Orientation = SliderOrientation.Horizontal,
				Title = "Error high limit",
				Parameter = parameter,
				IsReadOnly = IsMonitoring,
				Color = SignalColors.AlertColor
			};
			_displayValueChart.AddSlider(sliderConfig2);
			_displayValueChart.AddSlider(sliderConfig3);
			_displayValueChart.AddSlider(sliderConfig);
			_displayValueChart.AddSlider(sliderConfig4);
		}
	}

	private void DataDisplayModeParameterOnValueChanged(object sender, ValueChangedEventArgs<object> e)
	{
		// Each mode change re-applies the unit binding, the limit subscriptions and the range,
		// then decides the sliders again from the new mode.
		UpdateYAxisUnit();
		UpdateYAxisRangeSubscriptions();
		UpdateYAxisRange();
		CheckSliderAssignment();
	}

	private void WarningsEnableParameterOnValueChanged(object sender, ValueChangedEventArgs<object> e)
	{
		CheckSliderAssignment();
	}

	private void CheckSliderAssignment()
	{
		Enum actualStateFlag = _dataDisplayModeParameter.ActualStateFlag;
		// Any mode other than DisplayConversion, or a flag of another enum type, leaves the chart
		// with no sliders.
		if (!(actualStateFlag is DataDisplayModeParameter.States) || (DataDisplayModeParameter.States)actualStateFlag != DataDisplayModeParameter.States.DisplayConversion)
		{
			_displayValueChart.ClearSliders();
			return;
		}
		// Sliders are cleared before either set is added, so switching between the two-slider and
		// four-slider layouts never leaves stale sliders behind.
		_displayValueChart.ClearSliders();
		// A missing warnings parameter gives a null flag, which fails the type test below and
		// falls back to the error sliders only.
		actualStateFlag = _warningsEnableParameter?.ActualStateFlag;
		if (actualStateFlag is VirtualWarningsEnableParameter.States && (VirtualWarningsEnableParameter.States)actualStateFlag == VirtualWarningsEnableParameter.States.Enabled)
		{
			AddSliders();
		}
		else
		{
			AddErrorsSliders();
		}
	}

	private void InitializeCharts()
	{
		_dataDisplayModeParameter = base.DeviceModel.GetParameter<DataDisplayModeParameter>();
		_dataDisplayModeParameter.SubscribeValueChanged(DataDisplayModeParameterOnValueChanged);
		_warningsEnableParameter = base.DeviceModel.GetParameter<VirtualWarningsEnableParameter>();
		_warningsEnableParameter.SubscribeValueChanged(WarningsEnableParameterOnValueChanged);
		_outputCurrentMinParameter = base.DeviceModel.GetParameter<OutputCurrentMinParameter>();
		_outputCurrentMaxParameter = base.DeviceModel.GetParameter<OutputCurrentMaxParameter>();
		// No Y range is set during initialization; it is first applied when the display mode or an
		// output-current limit changes.
		UpdateYAxisRangeSubscriptions();
		ChartAxisConfig axisConfig = new ChartAxisConfig("Value", base.DeviceModel.GetParameter<DisplayOutputUnitParameter>().Unit);
		ChartTitle title = new ChartTitle("Display Value over Time");
		// The chart is registered through AddDeviceDocComponent, and its axis unit is then bound
		// to the live unit parameter rather than left at the unit read here.
		_displayValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(title, axisConfig, CreateChartSettingSelector(ChartKeys.DisplaySettings)));
		UpdateYAxisUnit();
	}

	private void UpdateYAxisUnit()
	{
		_displayValueChart.BindAxisYUnitToParameter(base.DeviceModel.GetParameter<DisplayOutputUnitParameter>());
	}

	/// <summary>
	/// This subscribes again each time it is called, including on every display-mode change, after
	/// first removing any earlier OnLimitChanged subscription.
	/// </summary>
	private void UpdateYAxisRangeSubscriptions()
	{
		// Removing first keeps repeated calls from stacking duplicate OnLimitChanged handlers on
		// the same parameter.
		_outputCurrentMinParameter.UnsubscribeValueChanged(OnLimitChanged);
		_outputCurrentMaxParameter.UnsubscribeValueChanged(OnLimitChanged);
		_outputCurrentMinParameter.SubscribeValueChanged(OnLimitChanged);
		_outputCurrentMaxParameter.SubscribeValueChanged(OnLimitChanged);
	}

	private void UpdateYAxisRange()
	{
		double min = _outputCurrentMinParameter.ScaledValue;
		double max = _outputCurrentMaxParameter.ScaledValue;
		// Swaps reversed limits: with min 20 and max 4, the axis is set to 4 through 20.
		if (min > max)
		{
			min = _outputCurrentMaxParameter.ScaledValue;
			max = _outputCurrentMinParameter.ScaledValue;
		}
		_displayValueChart.SetAxisYRangeByCode(min, max);
	}

	private void OnLimitChanged(object sender, ValueChangedEventArgs<object> e)
	{
		// A change to either limit recomputes the whole range from both current values.
		UpdateYAxisRange();
	}
}

/*
 * Gives display chart documents a shared base: it links each document to the monitoring or
 * parametrization tabbed document according to IsMonitoring, and creates the measurement value
 * chart under ChartKeys.DisplaySettings when device components are initialized. Subclasses can
 * then call AddSliders to put four horizontal limit sliders on that chart. The sliders are
 * read-only while monitoring. AddSliders does nothing while _measurementValueChart is null, so
 * sliders appear only once that chart exists.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases;

/// <summary>
/// Provides a general display documentation based on <see cref="ChartDocViewModelBase"/> for displaying P350 measurements/ maximum and minimum values.
/// </summary>
public abstract class DisplayDocViewModelBase : ChartDocViewModelBase
{
	#region Constructor

	/// <summary>
	/// Creates a new display documentation with specified parameters.
	/// </summary>
	/// <param name="deviceModelManager">The device model manager.</param>
	/// <param name="chartAreaFactory">The chart area factory.</param>
	/// <param name="helpTipServiceAllocator">The help tip service allocator.</param>
	protected DisplayDocViewModelBase(
		IDeviceModelManager deviceModelManager,
		IChartAreaFactory chartAreaFactory,
		IHelpTipServiceAllocator helpTipServiceAllocator)
		: base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
	{
	}

	#endregion

	#region Overridden members of DocViewModelBase

	/// <inheritdoc />
	public override bool IsAssociatedWithItem(IAssociableItem item)
	{
		// Monitoring instances match only MonitoringTabbedDocViewModel items, and other instances
		// match only ParametrizationTabbedDocViewModel items; a null item or one of any other type
		// yields false.
		return IsMonitoring ? item is MonitoringTabbedDocViewModel : item is ParametrizationTabbedDocViewModel;
	}

	#endregion

	#region Overridden members of ChartDocViewModelBase

	/// <inheritdoc />
	protected override void InitializeDeviceDocComponents()
	{
		InitializeMeasurementValueChart(ChartKeys.DisplaySettings);
	}

	#endregion

	#region Member functions

	/// <summary>
	/// Adds sliders to measurement value chart which allow changing error/warning low/high limits.
	/// </summary>
	protected void AddSliders()
	{
		// Without a chart there is nothing to attach to, so the method returns without fetching
		// any parameters or adding any sliders.
		if (_measurementValueChart == null)
		{
			return;
		}

		// All four limits are read from the device model up front because each slider config
		// refers to the others as its bounds.
		var errorHighLimitParam = DeviceModel.GetParameter<DisplayErrorHighLimitParameter>();
		var warningHighLimitParam = DeviceModel.GetParameter<DisplayWarningHighLimitParameter>();
		var warningLowLimitParam = DeviceModel.GetParameter<DisplayWarningLowLimitParameter>();
		var errorLowLimitParam = DeviceModel.GetParameter<DisplayErrorLowLimitParameter>();

		// The bound lists set the order from bottom to top as error low, warning low, warning
		// high, error high; error low is lowest, so it has only upper bounds.
		var errorLowLimitSliderConfig = new ChartSliderConfig
		{
			UpperLimitParameters = new List<INumericParameter>
			{
				warningLowLimitParam,
				warningHighLimitParam,
				errorHighLimitParam
			},
			Orientation = SliderOrientation.Horizontal,
			Title = "Error low limit",
			Parameter = errorLowLimitParam,
			IsReadOnly = IsMonitoring,
			Color = SignalColors.AlertColor
		};
		// Warning low sits between error low below and both high limits above, and gets no Color,
		// unlike the two error sliders.
		var warningLowLimitSliderConfig = new ChartSliderConfig
		{
			UpperLimitParameters = new List<INumericParameter> { warningHighLimitParam, errorHighLimitParam },
			LowerLimitParameters = new List<INumericParameter> { errorLowLimitParam },
			Orientation = SliderOrientation.Horizontal,
			Title = "Warning low limit",
			Parameter = warningLowLimitParam,
			IsReadOnly = IsMonitoring
		};
		var warningHighLimitSliderConfig = new ChartSliderConfig
		{
			UpperLimitParameters = new List<INumericParameter> { errorHighLimitParam },
			LowerLimitParameters = new List<INumericParameter> { warningLowLimitParam, errorLowLimitParam },
			Orientation = SliderOrientation.Horizontal,
			Title = "Warning high limit",
			Parameter = warningHighLimitParam,
			IsReadOnly = IsMonitoring
		};
		// Error high is topmost, so it has only lower bounds: the other three limits.
		var errorHighLimitSliderConfig = new ChartSliderConfig
		{
			LowerLimitParameters = new List<INumericParameter>
			{
				warningHighLimitParam,
				warningLowLimitParam,
				errorLowLimitParam
			},
			Orientation = SliderOrientation.Horizontal,
			Title = "Error high limit",
			Parameter = errorHighLimitParam,
			IsReadOnly = IsMonitoring,
			Color = SignalColors.AlertColor
		};

		// Each call registers one config on the chart, and the returned slider is not kept.
		_measurementValueChart.AddSlider(warningHighLimitSliderConfig);
		_measurementValueChart.AddSlider(warningLowLimitSliderConfig);
		_measurementValueChart.AddSlider(errorLowLimitSliderConfig);
		_measurementValueChart.AddSlider(errorHighLimitSliderConfig);
	}

	#endregion
}

using System;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Monitoring.SubDocs.SSC;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Parametrization.SubDocs.SSC;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases;

/// <summary>
/// Represents a base document for all SSC documents containing a binary chart and a measurement value chart,
/// initializes both of them, adds switch point and limit(s) sliders.
/// </summary>
public abstract class SscDocViewModelBase : ChartDocViewModelBase
{
	#region Member variables

	/// <summary>
	/// Represents the SSC binary line chart area.
	/// </summary>
	protected IBinaryLineOverTimeChartAreaViewModel _sscBinaryLineChartAreaVm;

	#endregion

	#region Constructor

	/// <summary>
	/// Creates a new instance with specified parameters.
	/// </summary>
	/// <param name="deviceModelManager">The device model manager.</param>
	/// <param name="chartAreaFactory">The chart area factory.</param>
	/// <param name="helpTipServiceAllocator">The help tip service allocator.</param>
	protected SscDocViewModelBase(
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
		// Association follows the mode: monitoring documents go to the SSC monitoring tab,
		// parametrization documents to the SSC parametrization tab.
		return IsMonitoring
			? item is SscMonitoringTabbedDocViewModel
			: item is SscParametrizationTabbedDocViewModel;
	}

	#endregion

	#region Member functions

	/// <summary>
	/// Initializes binary line chart view model.
	/// </summary>
	protected abstract void InitializeSscBinaryChart();

	#endregion

	#region Overridden members of ChartDocViewModelBase

	/// <inheritdoc />
	protected override void InitializeDeviceDocComponents()
	{
		InitializeSscBinaryChart();
		// Only subclasses of Ssc1DocViewModelBase get the SSC1 chart settings; every other
		// subclass falls back to the SSC2 settings.
		InitializeMeasurementValueChart(this is Ssc1DocViewModelBase ? ChartKeys.Ssc1Measurement : ChartKeys.Ssc2Measurement);
	}

	/// <summary>
	/// Adds sliders to measurement value chart, which allow changing <see cref="SscSwitchModeParameterBase" />
	/// and SSC limit(s).
	/// </summary>
	/// <param name="stateParam">The state parameter.</param>
	/// <param name="polarityParam">The polarity parameter.</param>
	/// <param name="setPoint1Param">The set point 1 parameter.</param>
	/// <param name="setPoint2Parameter">The set point 2 parameter.</param>
	protected void AddSliders(ILongParameter stateParam,
		ILongParameter polarityParam,
		INumericParameter setPoint1Param,
		INumericParameter setPoint2Parameter)
	{
		// If no measurement value chart exists, neither the window nor the switch point slider is
		// added.
		if (_measurementValueChart == null)
		{
			return;
		}

		// In window modes set point 1 is the upper bound and set point 2 the lower one. The range
		// is shown only when the state is Window or WindowInverse.
		var windowSliderConfig = new ChartRangeSliderConfig
		{
			Orientation = SliderOrientation.Horizontal,
			IsBackgroundInsideFilled = true,
			ParameterLowerSlider = setPoint2Parameter,
			ParameterUpperSlider = setPoint1Param,
			VisibilityCondition = new StateVisibilityCondition(
				stateParam,
				new List<Enum>
				{
					SscSwitchModeParameterBase.States.Window,
					SscSwitchModeParameterBase.States.WindowInverse
				}),
			IsReadOnly = IsMonitoring
		};
		// This slider also edits set point 1, but it shows only in Hysteresis mode. The state
		// parameter therefore decides which of the two sliders appears.
		var setPointSliderConfig = new ChartSliderConfig
		{
			Orientation = SliderOrientation.Horizontal,
			Title = "Switch point",
			Parameter = setPoint1Param,
			VisibilityCondition =
				new StateVisibilityCondition(stateParam, SscSwitchModeParameterBase.States.Hysteresis),
			IsReadOnly = IsMonitoring
		};

		var setPointSlider = _measurementValueChart.AddSlider(setPointSliderConfig);
		var windowSlider = _measurementValueChart.AddRangeSlider(windowSliderConfig, true);

		// One polarity parameter drives the band shading of both sliders. Changing polarity
		// updates whichever slider the current state shows.
		windowSlider.BindInnerOuterBandVisibilityToParameter(polarityParam,
			PolarityParameterBase.States.Positive,
			PolarityParameterBase.States.Negative);
		setPointSlider.BindLowerUpperBandVisibilityToParameter(polarityParam,
			PolarityParameterBase.States.Positive,
			PolarityParameterBase.States.Negative);
	}

	#endregion
}

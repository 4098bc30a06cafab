/*
 * Extends the switching-signal document for channel 1 with sliders on the measurement-value chart.
 * A two-handle range slider edits set points 1 and 2, and its band visibility follows two
 * switch-logic states. Two read-only hysteresis sliders are added on the same chart. Their
 * positions come from value handlers that combine the set points with the hysteresis width.
 * Changes to any of those three parameters recompute both positions, and
 * DisposeDeviceDocComponents detaches those handlers before the base cleanup.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Bases;

public abstract class Ssc1DocViewModelBase : SscDocViewModelBase
{
	/// <summary>
	/// Computes the upper hysteresis position as set point 2 plus the hysteresis width. It stays
	/// null if no sliders were added.
	/// </summary>
	private NumericCustomizableValueHandler<float> _hysteresisMaxValueHandler;

	/// <summary>
	/// Computes the lower hysteresis position as set point 1 minus the hysteresis width. It stays
	/// null if no sliders were added.
	/// </summary>
	private NumericCustomizableValueHandler<float> _hysteresisMinValueHandler;

	private ISsc1HysteresisWidthFloatParameter _hysteresisParameter;

	private ISsc1SetPoint1FloatParameter _parameterLowerSlider;

	private ISsc1SetPoint2FloatParameter _parameterUpperSlider;

	protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
		: base(deviceModelManager, chartAreaFactory)
	{
		base.DisplayName = DocTitles.SwitchingSignalChannel1;
	}

	protected override string SscBinaryChartTitle => DocTitles.Switch1;

	protected override IStateSignal GetSscStateSignal()
	{
		return base.DeviceModel.GetSignal<ISsc1StateSignal>();
	}

	protected override ChartKeys GetSscChartKey()
	{
		return ChartKeys.Ssc1Binary;
	}

	protected override void DisposeDeviceDocComponents()
	{
		// These fields stay null when AddChartSlidersToCharts returned early for a missing
		// measurement chart, so each one is checked before detaching.
		if (_hysteresisParameter != null)
		{
			_hysteresisParameter.ValueChanged -= SliderParameter_ValueChanged;
		}
		if (_parameterLowerSlider != null)
		{
			_parameterLowerSlider.ValueChanged -= SliderParameter_ValueChanged;
		}
		if (_parameterUpperSlider != null)
		{
			_parameterUpperSlider.ValueChanged -= SliderParameter_ValueChanged;
		}
		base.DisposeDeviceDocComponents();
	}

	protected override void AddChartSlidersToCharts()
	{
		base.AddChartSlidersToCharts();
		// Without a measurement chart no sliders are created and no subscriptions are made.
		if (MeasurementValueChart == null)
		{
			return;
		}
		_parameterLowerSlider = base.DeviceModel.GetParameter<ISsc1SetPoint1FloatParameter>();
		_parameterUpperSlider = base.DeviceModel.GetParameter<ISsc1SetPoint2FloatParameter>();
		ChartRangeSliderConfig chartRangeSliderConfig = new ChartRangeSliderConfig
		{
			Orientation = SliderOrientation.Vertical,
			TitleLowerSlider = "Switch window min.",
			TitleUpperSlider = "Switch window max.",
			ParameterLowerSlider = _parameterLowerSlider,
			ParameterUpperSlider = _parameterUpperSlider,
			IsLimitationByOtherSliderEnabled = true,
			IsReadOnly = IsMonitoring
		};
		// The inner and outer band display switches with the window-signal states of the logic
		// switch parameter, normal or inverted.
		MeasurementValueChart.AddRangeSlider(chartRangeSliderConfig).BindInnerOuterBandVisibilityToParameter(base.DeviceModel.GetParameter<ISsc1ConfigLogicSwitchParameter>(), Ssc1ConfigLogicSwitchParameter.States.HWindowSignal, Ssc1ConfigLogicSwitchParameter.States.HWindowSignalInverted);
		_hysteresisParameter = base.DeviceModel.GetParameter<ISsc1HysteresisWidthFloatParameter>();
		// Example: set point 1 = 2.0, set point 2 = 5.0 and hysteresis width = 0.5 give a lower
		// slider at 1.5 and an upper slider at 5.5.
		_hysteresisMinValueHandler = new NumericCustomizableValueHandler<float>((float x) => _parameterLowerSlider.Value - _hysteresisParameter.Value);
		_hysteresisMaxValueHandler = new NumericCustomizableValueHandler<float>((float x) => _parameterUpperSlider.Value + _hysteresisParameter.Value);
		ChartSliderConfig hysteresisMinSliderConfig = new ChartSliderConfig
		{
			Orientation = SliderOrientation.Vertical,
			TitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Center,
			Title = "Hysteresis min.",
			Color = System.Windows.Media.Colors.DarkCyan,
			Parameter = _hysteresisParameter,
			IsReadOnly = true
		};
		ChartSliderConfig hysteresisMaxSliderConfig = new ChartSliderConfig
		{
			Orientation = SliderOrientation.Vertical,
			TitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Center,
			Title = "Hysteresis max.",
			Color = System.Windows.Media.Colors.DarkCyan,
			Parameter = _hysteresisParameter,
			IsReadOnly = true
		};
		MeasurementValueChart.AddSlider(hysteresisMinSliderConfig, _hysteresisMinValueHandler);
		MeasurementValueChart.AddSlider(hysteresisMaxSliderConfig, _hysteresisMaxValueHandler);
		// Any of the three parameter changes moves both hysteresis sliders, since each position
		// depends on a set point and the width.
		_hysteresisParameter.ValueChanged += SliderParameter_ValueChanged;
		_parameterLowerSlider.ValueChanged += SliderParameter_ValueChanged;
		_parameterUpperSlider.ValueChanged += SliderParameter_ValueChanged;
		// Sets the initial hysteresis positions, which no ValueChanged event has triggered yet.
		UpdateHysteresis();
	}

	private void SliderParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
	{
		UpdateHysteresis();
	}

	private void UpdateHysteresis()
	{
		// Both lambdas ignore their argument, so the 0f passed here does not affect the result,
		// which comes only from the current set points and hysteresis width.
		_hysteresisMinValueHandler?.SetValue(0f);
		_hysteresisMaxValueHandler?.SetValue(0f);
	}
}

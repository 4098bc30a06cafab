/*
 * Builds the monitoring document: a single distance-over-time chart carrying a distance line, two
 * binary state graphs (quality and switching output 1), and read-only set-point markers.
 * InitializeDistanceChart creates the chart and stores it in _distanceChart. The value, state and
 * slider overrides all dereference that field, so they depend on InitializeDeviceDocComponents
 * having run first. While the document is attached to a group member implementing
 * IHaveDeviceAccessRestriction, it restricts that member's device access, and Detach lifts the
 * restriction.
 */
using System.Collections.Generic;
using System.Linq;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;

using Ralrarex.Plugins.Sensors.OMxx.Pages;


namespace Ralrarex.Plugins.Sensors.OMxx.Docs
{
	public class MonitoringDocViewModel : DeviceDocBaseViewModel<OMxxDeviceModelBase>, IGroupAware<IHaveDeviceAccessRestriction>
	{
		private readonly IChartAreaFactory _chartAreaFactory;
		private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

		/// <summary>
		/// Null until InitializeDistanceChart assigns it; the graph and slider overrides all write
		/// into this one chart.
		/// </summary>
		private ILineOverTimeChartAreaViewModel _distanceChart;


		public MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
		{
			_chartAreaFactory = chartAreaFactory;
			_helpTipServiceAllocator = helpTipServiceAllocator;
			DisplayName = DocTitles.Monitoring;
		}


		/// <summary>
		/// Index 0 places this document ahead of the condition-monitoring document, which uses 3.
		/// </summary>
		public override int SortingIndex => 0;

		/// <summary>
		/// Attaching turns device-access restriction on for the group member; a null instance is
		/// ignored by the null-conditional call.
		/// </summary>
		public void Attach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(true);

		/// <summary>
		/// Counterpart of Attach: it turns the restriction off, again skipping a null instance.
		/// </summary>
		public void Detach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(false);

		public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;


		protected override void InitializeDeviceDocComponents()
		{
			InitializeDistanceChart();
		}

		protected override void AddValueOverTimeGraphsToCharts()
		{
			// The numeric distance signal becomes the continuous line graph of the chart.
			var distanceDataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<DistanceValueSignal>());
			_distanceChart.AddGraph("Distance", distanceDataSource, SignalColors.OverTimeValueColor);
		}

		protected override void AddStateOverTimeGraphsToCharts()
		{
			// The binary quality bit maps to these states by value: 0 shows as "Ok" and 1 as
			// "Critical signal". Only this state graph is given the extra true argument.
			var qualityGraphStateList = new List<StateOverTimeGraphState> { new StateOverTimeGraphState("Ok", SignalColors.OkColor, 0), new StateOverTimeGraphState("Critical signal", SignalColors.AlertColor, 1) };
			var qualitySignalDataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<QualityBitStateSignal>());
			_distanceChart.AddStateGraph("Quality", qualitySignalDataSource, qualityGraphStateList, true);

			// The switching-output state maps 0 to "Off" and 1 to "On".
			var sscStateGraphStateList = new List<StateOverTimeGraphState> { new StateOverTimeGraphState("Off", SignalColors.InActiveColor, 0), new StateOverTimeGraphState("On", SignalColors.ActiveColor, 1) };
			var sscStateSignalDataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc1StateSignal>());
			_distanceChart.AddStateGraph("Switching output", sscStateSignalDataSource, sscStateGraphStateList);
		}

		protected override void AddChartSlidersToCharts()
		{
			// Window monitoring mode shows a near/far pair: set point 2 drives the lower slider and
			// set point 1 the upper one.
			var polaritySetPoint2RangeSliderConfig = new ChartRangeSliderConfig
			{
				Orientation = SliderOrientation.Horizontal,
				TitleLowerSlider = "Near point",
				TitleUpperSlider = "Far point",
				ParameterLowerSlider = DeviceModel.GetParameter<Ssc1SetPoint2FloatParameter>(),
				ParameterUpperSlider = DeviceModel.GetParameter<Ssc1SetPoint1FloatParameter>(),
				VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<Ssc1SwitchModeParameter>(), SscSwitchModeParameterBase.States.WindowMonitoring),
				IsReadOnly = true
			};

			// Distance measurement mode shows only set point 1; the visibility conditions show at
			// most one of the two markers at a time.
			var polaritySetPoint1SliderConfig = new ChartSliderConfig
			{
				Orientation = SliderOrientation.Horizontal,
				Title = "Switch point",
				Parameter = DeviceModel.GetParameter<Ssc1SetPoint1FloatParameter>(),
				VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<Ssc1SwitchModeParameter>(), SscSwitchModeParameterBase.States.DistanceMeasurement),
				IsReadOnly = true
			};

			// Despite the names, setPoint2Slider holds the single switch-point slider built from
			// set point 1, and setPoint1Slider holds the near/far range slider.
			var setPoint2Slider = _distanceChart.AddSlider(polaritySetPoint1SliderConfig);
			var setPoint1Slider = _distanceChart.AddRangeSlider(polaritySetPoint2RangeSliderConfig);

			var polarity = DeviceModel.GetParameter<Ssc1PolarityParameter>();
			// Both sliders follow the same polarity parameter, switching band visibility between
			// its Normal and Inverted states. The range slider toggles inner and outer bands, and
			// the single slider toggles lower and upper bands.
			setPoint1Slider.BindInnerOuterBandVisibilityToParameter(polarity, PolarityParameterBase.States.Normal, PolarityParameterBase.States.Inverted);
			setPoint2Slider.BindLowerUpperBandVisibilityToParameter(polarity, PolarityParameterBase.States.Normal, PolarityParameterBase.States.Inverted);
		}

		private void InitializeDistanceChart()
		{
			// The zero-position parameter is used only at the end of this method, to offset the y
			// axis.
			var zeroPositionParam = DeviceModel.GetParameter<IZeroPositionParameter>();
			var nearRangeParam = DeviceModel.GetParameter<INearRangeParameter>();
			// The x axis spans the near-range parameter's limiter minimum to maximum, so the chart
			// covers the device's allowed range.
			var axisXDistanceConfig = new ChartAxisConfig("Distance", Unit.Millimeter, nearRangeParam.Limiter.Min, nearRangeParam.Limiter.Max);
			var chartTitle = new ChartTitle("Distance over Time");
			_helpTipServiceAllocator.Assign(chartTitle, "OMxx.DistanceOverTime");

			_distanceChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, axisXDistanceConfig, CreateChartSettingSelector(ChartKeys.Distance)));
			// The y-axis offset tracks the zero-position parameter, scaled by the factor 0.001f
			// passed alongside it.
			_distanceChart.BindAxisYOffsetToParameter(zeroPositionParam, 0.001f);
			// The y axis gets a manual tick layout of evenly spaced ticks, with 6 passed as the
			// count setting.
			_distanceChart.ManualAxisTickConfigAxisY = new EquidistantAxisTickConfig(6);
		}
	}
}

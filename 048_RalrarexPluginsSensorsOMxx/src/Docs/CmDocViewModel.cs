/*
 * Builds the condition-monitoring document for an OMxx device page, made of two histogram charts:
 * one for distance and one for exposure reserve. InitializeDeviceDocComponents adds the distance
 * histogram first and the exposure histogram second, so they are registered in that order. Each
 * chart reads its data from a resettable histogram parameter set in the device model. Each also
 * gets a help tip on its title and a chart setting selector under its own chart key.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

using Ralrarex.Common.PluginInterfaces;

using Ralrarex.Plugins.Sensors.OMxx.Pages;


namespace Ralrarex.Plugins.Sensors.OMxx.Docs
{
    public class CmDocViewModel : DeviceDocBaseViewModel<OMxxDeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;
		private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;


		public CmDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
		{
			_chartAreaFactory = chartAreaFactory;
			_helpTipServiceAllocator = helpTipServiceAllocator;
			DisplayName = DocTitles.ConditionMonitoring;
		}


		/// <summary>
		/// Index 3 orders this document relative to its siblings; the monitoring document in this
		/// plugin uses 0.
		/// </summary>
		public override int SortingIndex => 3;

		/// <summary>
		/// This document is offered only for DevicePage items; any other associable item returns
		/// false.
		/// </summary>
		public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;


		protected override void InitializeDeviceDocComponents()
		{
			InitializeDistanceHistogram();
			InitializeExposureHistogram();
		}

		private void InitializeDistanceHistogram()
		{
			ChartTitle chartTitle = new ChartTitle("Distance");
			// The help tip is attached to the title object itself, so it must be assigned before
			// the title is handed to the chart factory.
			_helpTipServiceAllocator.Assign(chartTitle, "OMxx.DistanceHistogram");

			IDistanceResettableHistogramParameterSet distanceHistogramParameterSet = DeviceModel.GetHistogramParameterSet<IDistanceResettableHistogramParameterSet>();
			ChartAxisConfig axisXConfig = new ChartAxisConfig("Distance", Unit.Millimeter);
			var chartSettingSelector = CreateChartSettingSelector(ChartKeys.DistanceResettableHistogram);

			IHistogramDistanceRangeStartLongParameter distanceStartParameter = DeviceModel.GetParameter<IHistogramDistanceRangeStartLongParameter>();
			IHistogramDistanceRangeEndLongParameter distanceEndParameter = DeviceModel.GetParameter<IHistogramDistanceRangeEndLongParameter>();

			// Ticks sit between bars, so each tick marks a bin boundary rather than a bin centre.
			const HistogramAxisXTickPosition axisXTickPosition = HistogramAxisXTickPosition.BetweenBars;
			// AddDeviceDocComponent returns the created chart, which lets the x-axis range be
			// bound to the device's histogram start and end parameters in the same expression.
			AddDeviceDocComponent(
					_chartAreaFactory.CreateHistogramChartAreaViewModel(distanceHistogramParameterSet, axisXTickPosition, axisXConfig,
						chartTitle, chartSettingSelector))
				.BindAxisXRangeToParameters(distanceStartParameter, distanceEndParameter);
		}

		private void InitializeExposureHistogram()
		{
			// Unlike the distance histogram, this axis is fixed at 0 to 100 percent and is never
			// bound to device parameters.
			ChartAxisConfig axisXConfig = new ChartAxisConfig("Exposure reserve", Unit.Percentage, 0d, 100d);
			ChartTitle chartTitle = new ChartTitle("Exposure Reserve");
			_helpTipServiceAllocator.Assign(chartTitle, "OMxx.ExposureReserve");

			IHistogramChartAreaViewModel histogramChartViewModel =
				_chartAreaFactory.CreateHistogramChartAreaViewModel(
					DeviceModel.GetHistogramParameterSet<IExposureReserveResettableHistogramParameterSet>(), HistogramAxisXTickPosition.BetweenBars, axisXConfig, chartTitle, 
					CreateChartSettingSelector(ChartKeys.ExposureReserveResettableHistogram));
			// The chart needs no further setup after creation, so it is only registered.
			AddDeviceDocComponent(histogramChartViewModel);
		}
	}
}

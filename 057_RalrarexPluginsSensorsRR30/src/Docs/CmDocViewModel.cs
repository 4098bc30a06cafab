/*
 * Builds the condition monitoring document of the device page from up to four histogram charts,
 * each added only when the device model supports it. InitializeDeviceDocComponents calls the
 * distance, velocity, device temperature and power supply voltage builders in that order, which is
 * also the order the charts are added. Each builder checks support and fetches the histogram
 * parameter set. It then has the shared chart area factory build a histogram view model with X
 * ticks between bars and a chart setting selector keyed per chart. Finally it binds the X axis
 * range to the device's range start and end parameters and adds the chart.
 */
using IHistogramVoltageLifeTimeRangeEndParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.IHistogramVoltageLifeTimeRangeEndParameter;
using IHistogramVoltageLifeTimeRangeStartParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.IHistogramVoltageLifeTimeRangeStartParameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Plugins.Sensors.RR30.Additions;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs
{
	public sealed class CmDocViewModel : DeviceDocBaseViewModel<RR30DeviceModelBase>
	{
		/// <summary>
		/// Shared by all four histogram builders and set once in the constructor.
		/// </summary>
		private readonly IChartAreaFactory	_chartAreaFactory;

		public CmDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
			=> _chartAreaFactory = chartAreaFactory;

		public override string	DisplayName		=> DocTitles.ConditionMonitoring;
		/// <summary>
		/// Index 3 among the docs tied to the device page, where the monitoring tab uses 0 and the
		/// parametrization tab uses 1.
		/// </summary>
		public override int		SortingIndex	=> 3;

		public override bool	IsAssociatedWithItem(IAssociableItem item)
			=> item is Pages.DevicePage;

		/// <summary>
		/// A skipped builder leaves no gap, so without temperature support the voltage chart
		/// directly follows the velocity chart.
		/// </summary>
		protected override void InitializeDeviceDocComponents()
		{
			InitializeDistanceHistogram();

			InitializeVelocityHistogram();

			InitializeDeviceTemperatureHistogram();

			InitializePowerSupplyVoltageHistogram();
		}

		private void InitializeDeviceTemperatureHistogram()
		{
			// Canceling Initialization (device model has no temperature histogram parameter set).

			if (!DeviceModel.HasAddition<TemperatureHistogramAddition>())
				return;

			// This call has no presence check of its own; the TemperatureHistogramAddition check
			// above is what gates it.
			var	parameterSet	= DeviceModel.GetHistogramParameterSet<IDeviceTemperatureLifetimeHistogramParameterSet>();

			var	histogram		= _chartAreaFactory.CreateHistogramChartAreaViewModel(parameterSet, HistogramAxisXTickPosition.BetweenBars, chartSettingSelector:CreateChartSettingSelector(ChartKeys.TemperatureHistogram));

			histogram.BindAxisXRangeToParameters(
				DeviceModel.GetParameter<IHistogramTemperatureLifeTimeRangeStartParameter>(),
				DeviceModel.GetParameter<IHistogramTemperatureLifeTimeRangeEndParameter>());

			// Only the temperature chart also ties its X axis unit to a device parameter, so the
			// axis unit follows the temperature unit parameter.
			histogram.BindAxisXUnitToParameter(
				DeviceModel.GetParameter<ITemperatureUnitParameter>());

			AddDeviceDocComponent(histogram);
		}

		private void InitializePowerSupplyVoltageHistogram()
		{
			// Canceling Initialization (device model has no voltage histogram parameter set).

			if (!DeviceModel.HasAddition<VoltageHistogramAddition>())
				return;

			var	parameterSet	= DeviceModel.GetHistogramParameterSet<IPowerSupplyVoltageLifetimeHistogramParameterSet>();

			// Same setup as the temperature chart, but with its own chart setting key and no unit
			// binding.
			var	histogram		= _chartAreaFactory.CreateHistogramChartAreaViewModel(parameterSet, HistogramAxisXTickPosition.BetweenBars, chartSettingSelector:CreateChartSettingSelector(ChartKeys.VoltageHistogram));

			histogram.BindAxisXRangeToParameters(
				DeviceModel.GetParameter<IHistogramVoltageLifeTimeRangeStartParameter>(),
				DeviceModel.GetParameter<IHistogramVoltageLifeTimeRangeEndParameter>());

			AddDeviceDocComponent(histogram);
		}

		private void InitializeDistanceHistogram()
		{
			// Canceling Initialization (device model has no distance histogram parameter set).

			if (!DeviceModel.HasHistogramParameterSet<IDistanceResettableHistogramParameterSet>())
				return;

			// Distance and velocity are gated on the parameter set itself, while temperature and
			// voltage are gated on device additions.
			var	parameterSet	= DeviceModel.GetHistogramParameterSet<IDistanceResettableHistogramParameterSet>();

			var	histogram		= _chartAreaFactory.CreateHistogramChartAreaViewModel(parameterSet, HistogramAxisXTickPosition.BetweenBars, chartSettingSelector:CreateChartSettingSelector(ChartKeys.DistanceResettableHistogram));

			histogram.BindAxisXRangeToParameters(
				DeviceModel.GetParameter<IHistogramDistanceRangeStartFloatParameter>(),
				DeviceModel.GetParameter<IHistogramDistanceRangeEndFloatParameter>());

			AddDeviceDocComponent(histogram);
		}

		private void InitializeVelocityHistogram()
		{
			// Canceling Initialization (device model has no velocity histogram parameter set).

			if (!DeviceModel.HasHistogramParameterSet<IVelocityResettableHistogramParameterSet>())
				return;

			var	parameterSet	= DeviceModel.GetHistogramParameterSet<IVelocityResettableHistogramParameterSet>();

			// The only builder that passes an explicit axis config: the X axis is labelled
			// Velocity and uses the unit carried by the parameter set.
			var	axisConfig		= new ChartAxisConfig("Velocity", parameterSet.Unit);

			var	histogram		= _chartAreaFactory.CreateHistogramChartAreaViewModel(parameterSet, HistogramAxisXTickPosition.BetweenBars, axisConfig, chartSettingSelector:CreateChartSettingSelector(ChartKeys.VelocityResettableHistogram));

			histogram.BindAxisXRangeToParameters(
				DeviceModel.GetParameter<IHistogramVelocityLifeTimeRangeStartParameter>(),
				DeviceModel.GetParameter<IHistogramVelocityLifeTimeRangeEndParameter>());

			AddDeviceDocComponent(histogram);
		}
	}
}

/*
 * Builds a document of device histogram charts. Distance and level histograms are added only when
 * the device model carries the matching addition, while device temperature and power supply
 * voltage histograms are added for every device model. Each chart is created through the injected
 * chart area factory from one of the model's histogram parameter sets, registered with
 * AddDeviceDocComponent, and has its X axis range bound to a pair of start and end parameters.
 * Only the temperature chart also binds its axis unit to the temperature unit parameter. The doc
 * is associated only with DevicePage items.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;
using Ralrarex.Plugins.Sensors.Uxxx.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs
{
    public sealed class CmDocViewModel : DeviceDocBaseViewModel<UxxxDeviceModelBase>
    {
        /// <summary>
        /// Set once in the constructor and used by all four chart helpers to create the histogram
        /// chart areas.
        /// </summary>
        private readonly IChartAreaFactory _chartAreaFactory;

        public CmDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
            DisplayName = DocTitles.ConditionMonitoring;
        }


        #region Base implementations

        public override int SortingIndex => 3;


        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is DevicePage;
        }


        /// <summary>
        /// Components are added in this order: distance, level, temperature, voltage. A chart whose
        /// addition check fails is skipped, and the charts after it are still added.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            if (DeviceModel.HasAddition<IDistanceAddition>())
            {
                InitializeDistanceHistogram();
            }

            if (DeviceModel.HasAddition<LevelAddition>())
            {
                InitializeLevelHistogram();
            }
            // These two calls have no addition or parameter check, so both charts are requested
            // for every device model this doc is built for.
            InitializeDeviceTemperatureHistogram();
            InitializePowerSupplyVoltageHistogram();
        }

        #endregion


        #region Helpers


        private void InitializeDeviceTemperatureHistogram()
        {
            // Ticks are centred on the bars, and each chart gets its own settings selector built
            // from its ChartKeys entry. AddDeviceDocComponent returns the chart, so it can be
            // bound right after it is added.
            IHistogramChartAreaViewModel temperatureHistogram = AddDeviceDocComponent(_chartAreaFactory.CreateHistogramChartAreaViewModel(DeviceModel.GetHistogramParameterSet<IDeviceTemperatureLifetimeHistogramParameterSet>(),
                HistogramAxisXTickPosition.CenteredOnBars, null, null, CreateChartSettingSelector(ChartKeys.DeviceTemperatureLifetimeHistogram)));
            // The visible X range follows the lifetime range start and end parameters of the
            // device model instead of a fixed span.
            temperatureHistogram.BindAxisXRangeToParameters(DeviceModel.GetParameter<IHistogramTemperatureLifeTimeRangeStartParameter>(),
                DeviceModel.GetParameter<IHistogramTemperatureLifeTimeRangeEndParameter>(), 1f);

            //for unit labels
            temperatureHistogram.BindAxisXUnitToParameter(DeviceModel.GetParameter<ITemperatureUnitParameter>());
        }

        private void InitializePowerSupplyVoltageHistogram()
        {
            // The returned chart is only used for range binding, so the call is chained. Unlike
            // the temperature chart, no unit is bound here.
            AddDeviceDocComponent(_chartAreaFactory.CreateHistogramChartAreaViewModel(DeviceModel.GetHistogramParameterSet<IPowerSupplyVoltageLifetimeHistogramParameterSet>(),
                HistogramAxisXTickPosition.CenteredOnBars, null, null, CreateChartSettingSelector(ChartKeys.PowerSupplyVoltageLifetimeHistogram))).BindAxisXRangeToParameters(DeviceModel.GetParameter<IHistogramPowerSupplyLifeTimeRangeStartParameter>(),
                DeviceModel.GetParameter<IHistogramPowerSupplyLifeTimeRangeEndParameter>(), 1f);
        }

        private void InitializeDistanceHistogram()
        {
            // The range for this chart comes from the float-valued distance range start and end
            // parameters.
            AddDeviceDocComponent(_chartAreaFactory.CreateHistogramChartAreaViewModel(DeviceModel.GetHistogramParameterSet<IDistanceResettableHistogramParameterSet>(),
                HistogramAxisXTickPosition.CenteredOnBars, null, null, CreateChartSettingSelector(ChartKeys.DistanceResettableHistogram))).BindAxisXRangeToParameters(DeviceModel.GetParameter<IHistogramDistanceRangeStartFloatParameter>(),
                DeviceModel.GetParameter<IHistogramDistanceRangeEndFloatParameter>(), 1f);
        }

        private void InitializeLevelHistogram()
        {
            // The resettable level histogram set is ranged by the level range start and end
            // parameters.
            AddDeviceDocComponent(_chartAreaFactory.CreateHistogramChartAreaViewModel(DeviceModel.GetHistogramParameterSet<ILevelResettableHistogramParameterSet>(),
                HistogramAxisXTickPosition.CenteredOnBars, null, null, CreateChartSettingSelector(ChartKeys.LevelResettableHistogram))).BindAxisXRangeToParameters(DeviceModel.GetParameter<IHistogramLevelLifeTimeRangeStartParameter>(),
                DeviceModel.GetParameter<IHistogramLevelLifeTimeRangeEndParameter>(), 1f);
        }

        #endregion
    }
}

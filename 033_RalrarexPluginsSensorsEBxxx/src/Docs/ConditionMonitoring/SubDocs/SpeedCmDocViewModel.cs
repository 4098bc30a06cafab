/*
 * Provides a condition-monitoring document that shows one speed lifetime histogram for a sensor.
 * IsAssociatedWithItemAndModel decides whether the document applies to a tab and sensor.
 * InitializeDeviceDocComponents builds the histogram from the device model's speed histogram
 * parameter set through the injected chart factory, and registers it with AddDeviceDocComponent.
 * It then binds the X axis range, ticks and unit to device model parameters.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.BinIntervals;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.ConditionMonitoring.SubDocs
{
    public sealed class SpeedCmDocViewModel : DeviceDocBaseViewModel<EBxxxDeviceModelBase>, IDependOnItemAndModel
    {
        private readonly IChartAreaFactory _chartAreaFactory;

        public SpeedCmDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
            DisplayName = DocTitles.Speed;
        }

        public override int SortingIndex => 4;

        /// <summary>
        /// Matches only when the item is a CmTabbedDocViewModel and the model is an IIoLinkSensor
        /// whose device model has a SpeedCmAddition. The `is true` test turns a null device model
        /// from GetDeviceModelFor into false.
        /// </summary>
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
            => item is CmTabbedDocViewModel && itemModel is IIoLinkSensor sensor && 
               GetDeviceModelFor(sensor)?.HasAddition<SpeedCmAddition>() is true;

        protected override void InitializeDeviceDocComponents()
        {
            InitializeSpeedHistogram();
        }

        private void InitializeSpeedHistogram()
        {
            var chartTitle = new ChartTitle("Speed Histogram");
            var histogramParameters = DeviceModel.GetHistogramParameterSet<ISpeedLifetimeHistogramParameterSet>();
            // Ticks sit on the bar boundaries rather than under bar centres, which suits labels
            // that mark interval edges.
            const HistogramAxisXTickPosition tickPosition = HistogramAxisXTickPosition.BetweenBars;
            var chartSettingSelector = CreateChartSettingSelector(ChartKeys.SpeedHistogram);
            var axisConfigX = new ChartAxisConfig("Speed (non-linear intervals)", Ralrarex.Common.Utils.Unit.Millimeter);

            var speedHistogram = AddDeviceDocComponent(
                _chartAreaFactory.CreateHistogramChartAreaViewModel(histogramParameters, tickPosition,
                    axisConfigX, chartTitle, chartSettingSelector));

            // --- Binds ---
            speedHistogram.BindAxisXRangeToParameters(
                DeviceModel.GetParameter<IHistogramSpeedLifeTimeRangeStartParameter>(),
                DeviceModel.GetParameter<IHistogramSpeedLifeTimeRangeEndParameter>()
            );

            // Tick positions come from the device's bin intervals. Because the axis title says the
            // intervals are non-linear, bars need not be equally wide in value.
            speedHistogram.BindAxisXTicksToBinIntervals(
                DeviceModel.GetHistogramBinIntervals<ISpeedLifetimeHistogramBinIntervals>());

            // Binding to the speed unit parameter lets the device's unit setting drive the axis
            // unit label after the chart is created.
            speedHistogram.BindAxisXUnitToParameter(
                DeviceModel.GetParameter<ISpeedUnitParameter>());
        }
    }
}

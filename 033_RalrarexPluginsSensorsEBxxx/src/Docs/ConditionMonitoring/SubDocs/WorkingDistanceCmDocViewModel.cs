/*
 * Provides a condition-monitoring document for working distance with three charts: a binary
 * monitoring-state line over time, a working distance line over time, and a working distance
 * histogram. InitializeDeviceDocComponents creates all three and stores the two over-time charts
 * in fields. It then couples their time controls so both charts share one time window. The
 * overrides AddValueOverTimeGraphsToCharts and AddChartSlidersToCharts later attach data sources
 * and a range slider to those stored charts. For that reason they depend on initialization having
 * run first.
 */
using System.Linq;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.BinIntervals;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.ConditionMonitoring.SubDocs
{
    public class WorkingDistanceCmDocViewModel : DeviceDocBaseViewModel<EBxxxDeviceModelBase>, IDependOnItemAndModel
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Both chart fields stay null until InitializeDeviceDocComponents assigns them. Graph and
        /// slider setup dereference them, so it must come after initialization.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _workingDistanceChart = null!;
        private IBinaryLineOverTimeChartAreaViewModel _workingDistanceMonitoringStateChart = null!;

        public WorkingDistanceCmDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override int SortingIndex => 2;
        public override string DisplayName => DocTitles.WorkingDistance;

        /// <summary>
        /// Matches only for a CmTabbedDocViewModel item and an IIoLinkSensor whose device model has
        /// a WorkingDistanceCmAddition. A null device model gives false through `is true`.
        /// </summary>
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
            => item is CmTabbedDocViewModel && itemModel is IIoLinkSensor sensor &&
               GetDeviceModelFor(sensor)?.HasAddition<WorkingDistanceCmAddition>() is true;

        protected override void InitializeDeviceDocComponents()
        {
            AddWorkingDistanceMonitoringStateOverTimeChart();
            AddWorkingDistanceOverTimeChart();
            InitializeWorkingDistanceHistogram();

            // This runs after both over-time charts exist, because it reads the two fields
            // assigned by the calls above. The `as` casts give null for a chart that does not
            // implement IHaveTimeControls.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(
                _workingDistanceChart as IHaveTimeControls, _workingDistanceMonitoringStateChart as IHaveTimeControls, TimeControls.XAxisMaxRange);

        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            AddWorkingDistanceGraphToChart();
            AddWorkingDistanceMonitoringStateGraphToChart();
        }

        protected override void AddChartSlidersToCharts()
        {
            // The vertical slider's lower and upper handles are tied to the min and max working
            // distance monitoring parameters. The area outside that band is filled, which marks
            // values beyond the limits.
            _workingDistanceChart.AddRangeSlider(new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                ParameterLowerSlider = DeviceModel.GetParameter<IMinWorkingDistanceMonitoringParameter>(),
                ParameterUpperSlider = DeviceModel.GetParameter<IMaxWorkingDistanceMonitoringParameter>(),
                IsBackgroundOutsideFilled = true
            });
        }

        private void InitializeWorkingDistanceHistogram()
        {
            var chartTitle = new ChartTitle("Working Distance Histogram");
            var histogramParameters = DeviceModel.GetHistogramParameterSet<IWorkingDistanceHistogramParameterSet>();
            // Ticks are placed between bars, so they line up with the bin boundaries supplied by
            // the bound intervals below.
            const HistogramAxisXTickPosition tickPosition = HistogramAxisXTickPosition.BetweenBars;
            var chartSettingSelector = CreateChartSettingSelector(ChartKeys.WorkingDistanceHistogram);
            var axisConfigX = new ChartAxisConfig("Working distance (non-linear intervals)", Ralrarex.Common.Utils.Unit.Millimeter);

            var workingDistanceHistogram = AddDeviceDocComponent(
                _chartAreaFactory.CreateHistogramChartAreaViewModel(histogramParameters, tickPosition,
                    axisConfigX, chartTitle, chartSettingSelector));

            // --- Binds ---
            workingDistanceHistogram.BindAxisXRangeToParameters(
                DeviceModel.GetParameter<IHistogramWorkingDistanceRangeStartParameter>(),
                DeviceModel.GetParameter<IHistogramWorkingDistanceRangeEndParameter>()
            );

            // The histogram is not bound to a unit parameter here. Its axis keeps the millimetre
            // unit given in axisConfigX.
            workingDistanceHistogram.BindAxisXTicksToBinIntervals(
                DeviceModel.GetHistogramBinIntervals<IWorkingDistanceHistogramBinIntervals>());
        }

        private void AddWorkingDistanceOverTimeChart()
        {
            var workingDistanceParameter = DeviceModel.GetParameter<IWorkingDistanceParameter>();

            var chartTitle = new ChartTitle("Working Distance over Time");
            var axisConfigY = new ChartAxisConfig(workingDistanceParameter.Title, workingDistanceParameter.Unit,
                workingDistanceParameter.Limiter.Min, workingDistanceParameter.Limiter.Max + 1);

            _workingDistanceChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, axisConfigY, 
                    CreateChartSettingSelector(ChartKeys.WorkingDistance)));

            // Sets the starting X window to 0..600 so the new chart opens on that range.
            SetInitialMaxXRangeTo10Min(_workingDistanceChart);

            // After the axis config is built, the Y range is set by code to 0..3.
            _workingDistanceChart.SetAxisYRangeByCode(0, 3);
        }

        private void AddWorkingDistanceMonitoringStateOverTimeChart()
        {
            var chartTitle = new ChartTitle("Working Distance Monitoring State over Time");

            _workingDistanceMonitoringStateChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitle, 
                    CreateChartSettingSelector(ChartKeys.WorkingDistanceMonitoringBit)));

            SetInitialMaxXRangeTo10Min(_workingDistanceMonitoringStateChart);
        }

        private void AddWorkingDistanceGraphToChart()
        {
            var workingDistanceParameter = DeviceModel.GetParameter<IWorkingDistanceParameter>();
            // The graph takes its values from the working distance parameter through a numeric
            // data source. It is added under the parameter's title.
            var workingDistanceDataSource = new NumericOverTimeParameterDataSource(workingDistanceParameter);
            _workingDistanceChart.AddGraph(
                workingDistanceParameter.Title, workingDistanceDataSource, SignalColors.OverTimeValueColor);
        }

        private void AddWorkingDistanceMonitoringStateGraphToChart()
        {
            var workingDistanceModeParameter = DeviceModel.GetParameter<IWorkingDistanceMonitoringStateParameter>();
            // The predicate maps the state to the binary line. The line is high only when the
            // state is Inactive, and every other state plots low.
            var workingDistanceModeDataSource = new BinaryOverTimeParameterDataSource(
                workingDistanceModeParameter,
                activeState => activeState is WorkingDistanceMonitoringStateParameter.States.Inactive);
            // SetGraph is used on the binary chart, while the numeric chart calls AddGraph. The
            // state graph is drawn in the alert colour.
            _workingDistanceMonitoringStateChart.SetGraph(
                workingDistanceModeParameter.Title, workingDistanceModeDataSource, SignalColors.AlertColor);
        }

        /// <summary>
        /// Used by both over-time charts so they start with the same 0..600 X range before their
        /// time controls are coupled.
        /// </summary>
        private static void SetInitialMaxXRangeTo10Min(IHavePrimaryAxisXBasicFunctions chartWithAxisXBasicFunctions)
        {
            chartWithAxisXBasicFunctions.SetAxisXRangeByCode(0, 600);
        }
    }
}

/*
 * Builds two linked over-time charts for SSC 2: a line chart of the distance that feeds SSC 2 and
 * a binary chart of the SSC 2 state. InitializeDeviceDocComponents creates both charts into the
 * private fields and links their time controls. AddValueOverTimeGraphsToCharts and
 * AddChartSlidersToCharts then use those fields, so they need initialization to have run first.
 * When the device has an MDC source parameter, the distance graph reads a source that switches
 * between the live measurement signal and the distance parameter, depending on the MDC state.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.SwitchingSignalChannels
{
#region using

    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
    using Ralrarex.Common.Utils;
    using Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels;
    using Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels;
    using Ralrarex.Visuals.ChartArea;
    using Ralrarex.Visuals.ChartArea.Charts.Axes;
    using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
    using Ralrarex.Visuals.ChartArea.Components;
    using Ralrarex.Visuals.ChartArea.Types.Interfaces;
    using Ralrarex.Visuals.SensorPlugin;
    using Ralrarex.Visuals.SensorPlugin.Docs;
    using Caliburn.Micro;

#endregion

    /// <summary>
    /// Base ViewModel for a docking window for <see cref="OT7xx"/> devices.
    /// </summary>
    public abstract class Ssc2DocViewModelBase : SscDocViewModelBase
    {
        #region private fields

        /// <summary>
        /// Assigned in InitializeMeasurementValueChart. It stays null until
        /// InitializeDeviceDocComponents runs, and the graph and slider methods dereference it.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _distanceValueChart;
        private IBinaryLineOverTimeChartAreaViewModel _ssc2BinaryChart;
        #endregion

        protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            SubTitle = "Distance";
        }

        /// <inheritdoc />
        public override int SortingIndex
        {
            get { return 1; }
        }

        /// <inheritdoc />
        public override string DisplayName
        {
            get { return DocTitles.Ssc2; }
        }

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Matches the monitoring or the parametrization SSC tabbed document, depending on
            // IsMonitoringDoc. Any other item yields false.
            return IsMonitoringDoc
                ? item is SscsMonitoringTabbedDocViewModel
                : item is SscsParametrizationTabbedDocViewModel;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceDocComponents()
        {
            InitializeSsc2BinaryChart();
            InitializeMeasurementValueChart();
            // Both charts must already exist here, which is why the two Initialize calls come
            // first. The charts are paired in both directions, with XAxisMaxRange passed as the
            // time-control setting.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(_distanceValueChart as IHaveTimeControls,
                _ssc2BinaryChart as IHaveTimeControls,
                TimeControls.XAxisMaxRange);
        }

        /// <inheritdoc />
        protected override void AddValueOverTimeGraphsToCharts()
        {
            var measurementSignal = DeviceModel.GetSignal<IMeasurementValueSignal>();
            // Default source is the plain measurement signal; it is replaced below only when the
            // device has an MDC source parameter.
            IOverTimeDataSource overTimeDs = new NumericSignalOverTimeDataSource(measurementSignal);

            BinaryOverTimeSignalDataSource ssc2StatusOtDs;
            if (DeviceModel.HasParameter<IMdcSourceParameter>() == true)
            {
                var mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
                var distanceParameter = DeviceModel.GetParameter<IDistanceParameter>();

                // Every MDC state assigned on the device except CurrentDropped.
                var notDropFlags = mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.CurrentDropped);

                var overTimeDsWithMdc = new NumericMdcDependentOverTimeDataSource(mdcSourceParameter);
                // With MDC, the graph follows the live measurement signal while the MDC state is
                // CurrentDropped. In any other assigned state it follows the distance parameter
                // instead.
                overTimeDsWithMdc.AddMdcDependentDataSourceSignal(measurementSignal, MdcSourceParameter.States.CurrentDropped);
                overTimeDsWithMdc.AddMdcDependentDataSourceParameter(distanceParameter,  notDropFlags);
                overTimeDs = overTimeDsWithMdc;
            }

            _distanceValueChart.AddGraph("Distance", overTimeDs, SignalColors.OverTimeValueColor);

            // Unlike the distance source, the SSC 2 state source never depends on MDC.
            ssc2StatusOtDs = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<ISsc2StateSignal>());

            _ssc2BinaryChart.SetGraph("SSC 2", ssc2StatusOtDs, SignalColors.AlertColor);
        }

        /// <inheritdoc />
        protected override void AddChartSlidersToCharts()
        {
            // Switch mode, polarity and set point 1 are required parameters. Set point 2 is
            // optional and passed as null when the device lacks it.
            var ssc2SwitchModeParameter = DeviceModel.GetParameter<ISsc2SwitchModeParameter>();
            var ssc2PolarityParameter = DeviceModel.GetParameter<ISsc2PolarityParameter>();
            var setPoint1Parameter = DeviceModel.GetParameter<ISsc2SetPoint1Parameter>();
            var setPoint2Parameter = DeviceModel.HasParameter<ISsc2SetPoint2Parameter>()
                ? DeviceModel.GetParameter<ISsc2SetPoint2Parameter>()
                : null;

            // Sliders go only on the distance chart; the binary state chart gets none.
            AddChartSlidersToChart(_distanceValueChart,
                ssc2PolarityParameter,
                ssc2SwitchModeParameter,
                setPoint1Parameter,
                setPoint2Parameter);
        }

        private void InitializeSsc2BinaryChart()
        {
            // Registered as a device doc component, with chart settings keyed by
            // ChartKeys.Ssc2Binary.
            _ssc2BinaryChart = AddDeviceDocComponent<IBinaryLineOverTimeChartAreaViewModel>(ChartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("SSC 2 State over Time"), CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
        }

        private void InitializeMeasurementValueChart()
        {
            // The y-axis spans the device's own distance range, so the set point sliders sit on
            // the same scale as the values.
            var (rangeMin, rangeMax) = DeviceModel.GetDistanceRange();

            var aConfig = new ChartAxisConfig("Distance", Unit.None, rangeMin, rangeMax);

            var chartTitle = new ChartTitle("Distance over Time as Input of SSC 2");

            _distanceValueChart = AddDeviceDocComponent<ILineOverTimeChartAreaViewModel>(ChartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, aConfig, CreateChartSettingSelector(ChartKeys.Distance)));
        }
    }
}

using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using System.Diagnostics.CodeAnalysis;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Bases.SwitchingSignalChannels
{
    /// <summary>
    /// View model of the SSC 2 chart area tools
    /// </summary>
    public abstract class Ssc2DocViewModelBase : SscDocViewModelBase
    {
        /// <summary>
        /// Both chart fields are assigned only in InitializeDeviceDocComponents, so the graph and
        /// slider overrides depend on that having run first.
        /// </summary>
        [SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "R# Settings, since Nullable is not patched in here.")]
        private ILineOverTimeChartAreaViewModel _distanceValueChart = null!;

        [SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "R# Settings, since Nullable is not patched in here.")]
        private IBinaryLineOverTimeChartAreaViewModel _ssc2BinaryChart = null!;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Ssc2DocViewModelBase"/> class.
        /// </summary>
        protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
            // The sub title is fixed at construction and does not follow the selected unit or the
            // switch mode.
            SubTitle = "Distance";
        }
        #endregion

        #region IHaveSortingIndex Members
        /// <summary>
        /// Gets the sorting index.
        /// </summary>
        public override int SortingIndex => 1;
        #endregion

        /// <summary>
        /// Gets the name to be displayed to the user in the case of this doc
        /// </summary>
        public override string DisplayName => DocTitles.Ssc2;

        #region Override of SscDocViewModelBase
        /// <summary>
        /// Checks if the doc is associated with the given item
        /// </summary>
        /// <param name="item">Sensor overview or tabbed document model of that specific sensor</param>
        /// <returns></returns>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // The same doc type serves the monitoring and the parametrization groups, and
            // IsMonitoringDoc decides which tabbed doc it belongs under.
            return IsMonitoringDoc ?
                item is Docs.Monitoring.SubDocs.SwitchingSignalChannels.SscsMonitoringTabbedDocViewModel :
                item is Docs.Parametrization.SubDocs.SwitchingSignalChannels.SscsParametrizationTabbedDocViewModel;
        }

        /// <summary>
        /// Initializes all components of a <see cref="DeviceRootDocBaseViewModel{TDeviceModel}"/>
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            // Both charts must exist before the reciprocal binding below, which receives null from
            // the as casts if either field is still unset.
            InitializeSsc2BinaryChart();
            InitializeMeasurementValueChart();

            // Binding in both directions keeps the two charts on one time window, so a distance
            // crossing lines up with the state change it causes.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(_distanceValueChart as IHaveTimeControls, _ssc2BinaryChart as IHaveTimeControls);
        }

        /// <summary>
        /// Adds value over time graphs to charts
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            // A new data source is created on every call, so calling this method twice adds a
            // second distance graph.
            NumericSignalOverTimeDataSource measurementValueOverTimeSource = new(DeviceModel.GetSignal<IMeasurementValueSignal>());
            _distanceValueChart.AddGraph("Distance Value", measurementValueOverTimeSource, SignalColors.OverTimeValueColor);

            // SetGraph replaces the binary chart's single graph, whereas AddGraph on the distance
            // chart adds another line.
            BinaryOverTimeSignalDataSource stateOverTimeSignalDataSource = new(DeviceModel.GetSignal<ISsc2StateSignal>(), false);
            _ssc2BinaryChart.SetGraph("SSC 2", stateOverTimeSignalDataSource, SignalColors.AlertColor);
        }

        /// <summary>
        /// Adds all sliders of a <see cref="DeviceRootDocBaseViewModel{TDeviceModel}"/> to the own device doc.
        /// </summary>
        protected override void AddChartSlidersToCharts()
        {
            // Switch mode, polarity and set point 1 are required here, and GetParameter is used
            // for them without a presence check.
            ISsc2SwitchModeParameter switchModePara = DeviceModel.GetParameter<ISsc2SwitchModeParameter>();
            ISsc2PolarityParameter polarityPara = DeviceModel.GetParameter<ISsc2PolarityParameter>();
            ISsc2SetPoint1Parameter setPoint1Para = DeviceModel.GetParameter<ISsc2SetPoint1Parameter>();
            // Set point 2 is optional for SSC 2; when the device model lacks it, null is passed on
            // as the lower window slider parameter.
            ISsc2SetPoint2Parameter? setPoint2Para = DeviceModel.HasParameter<ISsc2SetPoint2Parameter>() ? DeviceModel.GetParameter<ISsc2SetPoint2Parameter>() : null;

            // Only the distance chart gets sliders, because the set points are thresholds on
            // distance, not on the binary state.
            AddChartSlidersToChart(_distanceValueChart, polarityPara, switchModePara, setPoint1Para, setPoint2Para);
        }
        #endregion

        /// <summary>
        /// Initializes the binary chart for the SSC 2
        /// </summary>
        private void InitializeSsc2BinaryChart()
        {
            // The chart setting key keeps this chart's saved settings apart from those of the SSC
            // 1 state chart.
            _ssc2BinaryChart = AddDeviceDocComponent(ChartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("SSC 2 State over Time"), CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
        }

        /// <summary>
        /// Initializes the measurement value chart
        /// </summary>
        private void InitializeMeasurementValueChart()
        {
            (double rangeStart, double rangeEnd) = DeviceModel.GetDistanceRange();
            // The axis range comes from the device model in millimetres, and the unit shown can
            // still follow the user's choice over time.
            ChartAxisConfig measurementValueAxisConfig = new("Distance Value", Unit.Millimeter, rangeStart, rangeEnd);//Respects unit choice over time
            ChartTitle measurementValueChartTitle = new("Distance Value over Time as Input of SSC 2");

            // This chart is stored under the Distance settings key, which differs from the key
            // used by the SSC 1 distance chart.
            _distanceValueChart = AddDeviceDocComponent(ChartAreaFactory.CreateLineOverTimeChartAreaViewModel(measurementValueChartTitle, measurementValueAxisConfig, CreateChartSettingSelector(ChartKeys.Distance)));
        }
    }
}

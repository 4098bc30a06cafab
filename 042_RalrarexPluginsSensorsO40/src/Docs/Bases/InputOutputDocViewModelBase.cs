/*
 * Keeps the input/output document's charts matched to the sources that the first digital output's
 * source parameter reports as active: SSC1 state, quality and alarm. Initialization reads that
 * parameter and then creates only the charts for active sources. The graph and slider steps then
 * work on whichever chart fields are non-null. Each time the content is activated, or the
 * parameter value changes while the handler is subscribed, the wanted charts are compared with the
 * existing ones. On any mismatch the whole chart set is disposed and rebuilt under a lock.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O40.Docs.Bases
{
    public abstract class InputOutputDocViewModelBase : ChartDocViewModelBase
    {
        #region Fields
        /// <summary>
        /// Holds the first digital output's source parameter and decides which charts exist. It
        /// stays null until InitializeEssentialParameters runs, and every ShouldBeActive property
        /// reads it, so those checks need initialization to have run first.
        /// </summary>
        private IDigitalOutputSourceParameter _digitalOutputSourceParameter;
        /// <summary>
        /// Lets only one dispose-and-rebuild run at a time, whether it comes from ActivateContent
        /// or from the value-change handler.
        /// </summary>
        private readonly object _chartInstancesLock = new object();
        #endregion


        #region Constructors
        protected InputOutputDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }
        #endregion


        #region Properties
        public override string DisplayName => DocTitles.InputOutput;
        /// <summary>
        /// The three ShouldBeActive properties give the wanted state, taken from the parameter.
        /// </summary>
        private bool QualityChartsShouldBeActive => QualityDigOutIsActive;
        private bool AlarmChartShouldBeActive => AlarmDigOutIsActive;
        private bool SscBinaryChartsShouldBeActive => SscDigOutIsActive;
        /// <summary>
        /// Quality counts as existing only when both of its charts exist, so a single missing
        /// quality chart also triggers a rebuild.
        /// </summary>
        private bool QualityChartsAreActive => _qualityBinaryChart != null && _qualityValueChart != null;
        private bool AlarmChartIsActive => _alarmBinaryChart != null;
        private bool SscBinaryChartsAreActive => _sscBinaryChart != null;
        private bool SscDigOutIsActive => _digitalOutputSourceParameter.IsSsc1Active();
        private bool QualityDigOutIsActive => _digitalOutputSourceParameter.IsQualityActive();
        private bool AlarmDigOutIsActive => _digitalOutputSourceParameter.IsAlarmActive();
        public override int SortingIndex => 3;
        #endregion


        #region Methods
        /// <summary>
        /// A monitoring document belongs to the monitoring tabbed view; any other belongs to the
        /// parametrization tabbed view.
        /// </summary>
        public override bool IsAssociatedWithItem(Common.PluginInterfaces.IAssociableItem item)
        {
            if (!IsMonitoringDoc)
                return item is Parametrization.ParametrizationTabbedDocViewModel;
            else
                return item is Monitoring.MonitoringTabbedDocViewModel;
        }

        protected override void ActivateContent()
        {
            // Rebuilds only on a mismatch. For example, if alarm was switched on while the
            // document was hidden, AlarmChartShouldBeActive is true while _alarmBinaryChart is
            // null, so the first check returns true and the charts are rebuilt.
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
                UpdateActiveCharts();

            // Unsubscribing before subscribing keeps repeated activations from attaching the
            // handler twice.
            _digitalOutputSourceParameter.UnsubscribeValueChanged(DigitalOutputSourceParameter_ValueChanged);
            _digitalOutputSourceParameter.SubscribeValueChanged(DigitalOutputSourceParameter_ValueChanged);
            base.ActivateContent();
        }
        protected override void DeactivateContent()
        {
            base.DeactivateContent();
            // Changes made while the document is hidden trigger no rebuild; the next
            // ActivateContent catches any mismatch instead.
            _digitalOutputSourceParameter.UnsubscribeValueChanged(DigitalOutputSourceParameter_ValueChanged);
        }
        protected override void InitializeDeviceDocComponents()
        {
            InitializeEssentialParameters();
            // The quality source needs two charts, a bit chart and a value chart; the other
            // sources need one chart each.
            if (SscBinaryChartsShouldBeActive)
                InitializeSscBinaryChart(DigitalOutputSscBinaryChartTitle);
            if (QualityChartsShouldBeActive)
            {
                InitializeQualityBitBinaryChart();
                InitializeQualityValueChart();
            }
            if (AlarmChartShouldBeActive)
                InitializeAlarmBitBinaryChart();
        }
        protected override void AddValueOverTimeGraphsToCharts()
        {
            // These checks look at the existing charts rather than the parameter, so graphs are
            // attached only to charts that were created.
            if (SscBinaryChartsAreActive)
                SetSscXBinaryLineGraphToBinaryChart(_sscBinaryChart, DigitalOutputSscBinaryChartTitle, DeviceModel.GetSignal<Ssc1StateSignal>());
            if (QualityChartsAreActive)
            {
                SetSscXBinaryLineGraphToBinaryChart(_qualityBinaryChart, DigitalOutputQualityBitBinaryChartTitle, DeviceModel.GetSignal<QualityBitStateSignal>());
                AddValueToQualityChart();
            }
            if (AlarmChartIsActive)
                SetSscXBinaryLineGraphToBinaryChart(_alarmBinaryChart, DigitalOutputAlarmBitBinaryChartTitle, DeviceModel.GetSignal<AlarmStateSignal>());
        }
        protected override void AddChartSlidersToCharts()
        {
            if (QualityChartsAreActive)
                AddReadOnlySliderToQualityChart();
        }
        protected override void DisposeDeviceDocComponents()
        {
            base.DisposeDeviceDocComponents();
            // Clearing the fields makes every AreActive property report false, which the rebuild
            // and the mismatch checks depend on.
            _sscBinaryChart = null;
            _qualityBinaryChart = null;
            _qualityValueChart = null;
            _alarmBinaryChart = null;
        }
        private void InitializeEssentialParameters()
        {
            _digitalOutputSourceParameter = DeviceModel.GetParameter<IDigitalOutput1SourceParameter>();
            // The parameter is updated before the ShouldBeActive checks read its value.
            _digitalOutputSourceParameter.UpdateIfDynamicOrNotInSync();
        }
        /// <summary>
        /// True when a source is active but its chart is missing.
        /// </summary>
        private bool ChartIsActiveButNotInitialized()
        {
            return (SscBinaryChartsShouldBeActive && !SscBinaryChartsAreActive)
                || (QualityChartsShouldBeActive && !QualityChartsAreActive)
                || (AlarmChartShouldBeActive && !AlarmChartIsActive);
        }
        /// <summary>
        /// True when a chart still exists but its source is no longer active.
        /// </summary>
        private bool ChartIsNotActiveButInitialized()
        {
            return (!SscBinaryChartsShouldBeActive && SscBinaryChartsAreActive)
                || (!QualityChartsShouldBeActive && QualityChartsAreActive)
                || (!AlarmChartShouldBeActive && AlarmChartIsActive);
        }
        private void UpdateActiveCharts()
        {
            lock (_chartInstancesLock)
            {
                // Order matters: dispose clears the fields, initialize recreates charts from the
                // parameter, and the graph and slider steps then need those charts to exist.
                DisposeDeviceDocComponents();
                InitializeDeviceDocComponents();
                AddValueOverTimeGraphsToCharts();
                AddStateOverTimeGraphsToCharts();
                AddChartSlidersToCharts();
            }
        }
        #endregion


        #region Events
        private void DigitalOutputSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateActiveChartsIfNecessary();
        }
        private void UpdateActiveChartsIfNecessary()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
                // Calls the base activation directly, because the override would repeat the
                // mismatch check and resubscribe the handler that is running now.
                base.ActivateContent();
            }
        }
        #endregion
    }
}

/*
 * Shows up to six binary over-time charts for a device document: the three SSC states, alarm,
 * quality and condition monitoring. Which charts exist follows the states of the output function
 * parameter. Each chart is paired with a data source built from a device signal, and that source's
 * inversion follows the output mode parameter. When the page is activated, or the function
 * parameter changes, the wanted set of charts is compared with the built set; if they differ,
 * every chart is torn down and rebuilt. Charts must be created before their graphs are attached,
 * because a graph is skipped when its chart field is still null.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases
{
    /// <summary>
    /// Derived documents supply the two parameters; everything else about building, rebuilding and
    /// inverting the charts lives here.
    /// </summary>
    public abstract class OutputDocViewModelBase : DeviceDocBaseViewModel<EBxxxDeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Taken only in UpdateActiveCharts, so two rebuilds cannot interleave their dispose, clear
        /// and create steps; the other members read the chart fields without it.
        /// </summary>
        private readonly object _chartInstancesLock = new object();

        /// <summary>
        /// Each chart field is paired with a data source field; a non-null chart field is what
        /// marks that chart as shown.
        /// </summary>
        private IBinaryLineOverTimeChartAreaViewModel? _alarmBinaryChart;
        private BinaryOverTimeSignalDataSource? _alarmBinaryDataSource;
        private IBinaryLineOverTimeChartAreaViewModel? _cmBinaryChart;
        private BinaryOverTimeSignalDataSource? _cmBinaryDataSource;
        protected bool _isMonitoringDoc;
        private IBinaryLineOverTimeChartAreaViewModel? _qualityBinaryChart;
        private BinaryOverTimeSignalDataSource? _qualityBinaryDataSource;
        private IBinaryLineOverTimeChartAreaViewModel? _ssc1BinaryChart;
        private BinaryOverTimeSignalDataSource? _ssc1BinaryDataSource;
        private IBinaryLineOverTimeChartAreaViewModel? _ssc2BinaryChart;
        private BinaryOverTimeSignalDataSource? _ssc2BinaryDataSource;

        private IBinaryLineOverTimeChartAreaViewModel? _ssc3BinaryChart;
        private BinaryOverTimeSignalDataSource? _ssc3BinaryDataSource;

        protected OutputDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        /// <summary>
        /// Can be null, which is checked before subscribing; if it is null or does not implement
        /// IHaveDeviceStates, none of the six charts is wanted.
        /// </summary>
        protected abstract IOutputFunctionParameter OutputFunctionParameter { get; }

        /// <summary>
        /// Supplies only the inversion flag; null or a type without IHaveDeviceStates means not
        /// inverted.
        /// </summary>
        protected abstract IOutputModeParameter OutputModeParameter { get; }

        #region Ssc1 Monitor

        /// <summary>
        /// Each "should be active" flag asks the function parameter whether its state is set, and
        /// falls back to false when the parameter cannot answer.
        /// </summary>
        private bool Ssc1ChartShouldBeActive => (OutputFunctionParameter as IHaveDeviceStates)?.IsStateActive(OutputFunctionParameterBase.States.Ssc1State) ?? false;
        private bool Ssc2ChartShouldBeActive => (OutputFunctionParameter as IHaveDeviceStates)?.IsStateActive(OutputFunctionParameterBase.States.Ssc2State) ?? false;
        private bool Ssc3ChartShouldBeActive => (OutputFunctionParameter as IHaveDeviceStates)?.IsStateActive(OutputFunctionParameterBase.States.Ssc3State) ?? false;
        private bool AlarmChartShouldBeActive => (OutputFunctionParameter as IHaveDeviceStates)?.IsStateActive(OutputFunctionParameterBase.States.AlState) ?? false;
        private bool QualityChartShouldBeActive => (OutputFunctionParameter as IHaveDeviceStates)?.IsStateActive(OutputFunctionParameterBase.States.QState) ?? false;
        private bool CmChartShouldBeActive => (OutputFunctionParameter as IHaveDeviceStates)?.IsStateActive(OutputFunctionParameterBase.States.CmState) ?? false;

        /// <summary>
        /// "Is active" only means the chart was built; it says nothing about whether its data
        /// source exists.
        /// </summary>
        private bool Ssc1ChartIsActive => _ssc1BinaryChart != null;
        private bool Ssc2ChartIsActive => _ssc2BinaryChart != null;
        private bool Ssc3ChartIsActive => _ssc3BinaryChart != null;
        private bool AlarmChartIsActive => _alarmBinaryChart != null;
        private bool QualityChartIsActive => _qualityBinaryChart != null;
        private bool CmChartIsActive => _cmBinaryChart != null;

        #endregion

        /// <summary>
        /// Rebuilds only when the wanted and built sets differ, so returning to an unchanged page
        /// keeps its existing charts.
        /// </summary>
        protected override void ActivateContent()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
            }

            if (OutputFunctionParameter != null)
            {
                // Subscribes here and unsubscribes in DeactivateContent, so parameter changes are
                // handled only while the page is active.
                OutputFunctionParameter.ValueChanged += OutputFunctionParameterValueChanged;
            }

            if (OutputModeParameter != null)
            {
                OutputModeParameter.ValueChanged += OutputModeParameterValueChanged;
            }

            // Reapplies the current inversion, because the mode parameter may have changed while
            // the page was inactive and its handler was not attached.
            UpdateInversionOfDataSources();

            base.ActivateContent();
        }

        /// <summary>
        /// Only detaches the handlers; the built charts and data sources stay as they are until the
        /// next activation compares them again.
        /// </summary>
        protected override void DeactivateContent()
        {
            if (OutputFunctionParameter != null)
            {
                OutputFunctionParameter.ValueChanged -= OutputFunctionParameterValueChanged;
            }

            if (OutputModeParameter != null)
            {
                OutputModeParameter.ValueChanged -= OutputModeParameterValueChanged;
            }

            base.DeactivateContent();
        }

        /// <summary>
        /// Creates an empty chart for each wanted state, in the fixed order SSC 1, SSC 2, SSC 3,
        /// alarm, quality, condition monitoring. Graphs are attached later by
        /// AddValueOverTimeGraphsToCharts.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            if (Ssc1ChartShouldBeActive)
            {
                AddSsc1BinarySignalChart();
            }

            if (Ssc2ChartShouldBeActive)
            {
                AddSsc2BinarySignalChart();
            }

            if (Ssc3ChartShouldBeActive)
            {
                AddSsc3BinarySignalChart();
            }

            if (AlarmChartShouldBeActive)
            {
                AddAlarmBinarySignalChart();
            }

            if (QualityChartShouldBeActive)
            {
                AddQualityBinarySignalChart();
            }

            if (CmChartShouldBeActive)
            {
                AddConditionMonitoringBinarySignalChart();
            }
        }

        /// <summary>
        /// Must run after InitializeDeviceDocComponents. Otherwise each SetGraph call below hits a
        /// null chart and is skipped, leaving a data source that is drawn nowhere.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            if (Ssc1ChartShouldBeActive)
            {
                CreateSsc1SignalDataSource();
            }

            if (Ssc2ChartShouldBeActive)
            {
                CreateSsc2SignalDataSource();
            }

            if (Ssc3ChartShouldBeActive)
            {
                CreateSsc3SignalDataSource();
            }

            if (AlarmChartShouldBeActive)
            {
                CreateAlarmSignalDataSource();
            }

            if (QualityChartShouldBeActive)
            {
                CreateQualitySignalDataSource();
            }

            if (CmChartShouldBeActive)
            {
                CreateConditionMonitoringSignalDataSource();
            }
        }

        /// <summary>
        /// Reads the signal from the device model and takes the starting inversion from the mode
        /// parameter. The source is then bound to the chart under a fixed label and the alert
        /// color; the same pattern repeats for the other five signals.
        /// </summary>
        private void CreateSsc1SignalDataSource()
        {
            var ssc1StateSignal = DeviceModel.GetSignal<ISsc1StateSignal>();
            _ssc1BinaryDataSource = new BinaryOverTimeSignalDataSource(ssc1StateSignal, (OutputModeParameter as IHaveDeviceStates)?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false);
            _ssc1BinaryChart?.SetGraph("SSC 1", _ssc1BinaryDataSource, SignalColors.AlertColor);
        }

        private void CreateSsc2SignalDataSource()
        {
            var ssc2StateSignal = DeviceModel.GetSignal<ISsc2StateSignal>();
            _ssc2BinaryDataSource = new BinaryOverTimeSignalDataSource(ssc2StateSignal, (OutputModeParameter as IHaveDeviceStates)?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false);
            _ssc2BinaryChart?.SetGraph("SSC 2", _ssc2BinaryDataSource, SignalColors.AlertColor);
        }

        private void CreateSsc3SignalDataSource()
        {
            var ssc3StateSignal = DeviceModel.GetSignal<ISsc3StateSignal>();
            _ssc3BinaryDataSource = new BinaryOverTimeSignalDataSource(ssc3StateSignal, (OutputModeParameter as IHaveDeviceStates)?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false);
            _ssc3BinaryChart?.SetGraph("SSC 3", _ssc3BinaryDataSource, SignalColors.AlertColor);
        }

        private void CreateAlarmSignalDataSource()
        {
            var alarmStateSignal = DeviceModel.GetSignal<IAlarmStateSignal>();
            _alarmBinaryDataSource = new BinaryOverTimeSignalDataSource(alarmStateSignal, (OutputModeParameter as IHaveDeviceStates)?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false);
            _alarmBinaryChart?.SetGraph("Alarm", _alarmBinaryDataSource, SignalColors.AlertColor);
        }

        private void CreateQualitySignalDataSource()
        {
            var qualitySignal = DeviceModel.GetSignal<IQualityBitStateSignal>();
            _qualityBinaryDataSource = new BinaryOverTimeSignalDataSource(qualitySignal, (OutputModeParameter as IHaveDeviceStates)?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false);
            _qualityBinaryChart?.SetGraph("Quality", _qualityBinaryDataSource, SignalColors.AlertColor);
        }

        private void CreateConditionMonitoringSignalDataSource()
        {
            var cmSignal = DeviceModel.GetSignal<IConditionMonitoringBitSignal>();
            _cmBinaryDataSource = new BinaryOverTimeSignalDataSource(cmSignal, (OutputModeParameter as IHaveDeviceStates)?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false);
            _cmBinaryChart?.SetGraph("Condition Monitoring", _cmBinaryDataSource, SignalColors.AlertColor);
        }

        /// <summary>
        /// The chart title ends with DisplayName. The settings selector is keyed by the chart's
        /// ChartKeys entry, so each chart kind keeps its own settings. Storing the returned
        /// component makes Ssc1ChartIsActive true.
        /// </summary>
        private void AddSsc1BinarySignalChart()
        {
            var oneDaySsc1StateSubTitle = new ChartTitle("SSC 1 State (Speed Monitor) over Time as " + DisplayName);
            _ssc1BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(oneDaySsc1StateSubTitle, CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
        }

        private void AddSsc2BinarySignalChart()
        {
            var oneDaySsc2StateSubTitle = new ChartTitle("SSC 2 State (Direction Monitor) over Time as " + DisplayName);
            _ssc2BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(oneDaySsc2StateSubTitle, CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
        }

        private void AddSsc3BinarySignalChart()
        {
            var oneDaySsc3StateSubTitle = new ChartTitle("SSC 3 State (Standstill Monitor) over Time as " + DisplayName);
            _ssc3BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(oneDaySsc3StateSubTitle, CreateChartSettingSelector(ChartKeys.Ssc3Binary)));
        }

        /// <summary>
        /// Same pattern as the SSC charts, with the alarm title and the AlarmBit settings key.
        /// </summary>
        private void AddAlarmBinarySignalChart()
        {
            var alarmSubTitle = new ChartTitle("Alarm State over Time as " + DisplayName);
            _alarmBinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(alarmSubTitle, CreateChartSettingSelector(ChartKeys.AlarmBit)));
        }

        private void AddQualityBinarySignalChart()
        {
            var qualitySubTitle = new ChartTitle("Quality State over Time as " + DisplayName);
            _qualityBinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(qualitySubTitle, CreateChartSettingSelector(ChartKeys.QualityBit)));
        }

        private void AddConditionMonitoringBinarySignalChart()
        {
            var cmStateSubTitle = new ChartTitle("Condition Monitoring State over Time as " + DisplayName);
            _cmBinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(cmStateSubTitle, CreateChartSettingSelector(ChartKeys.ConditionMonitoringBit)));
        }

        /// <summary>
        /// A mode change never adds or removes charts; it only flips the inversion of the existing
        /// data sources.
        /// </summary>
        private void OutputModeParameterValueChanged(object? sender, ValueChangedEventArgs<object?> e)
        {
            UpdateInversionOfDataSources();
        }

        /// <summary>
        /// Computes the flag once and applies it to every live pair. Both the chart and its data
        /// source must be non-null. A source from an earlier build can survive a rebuild that
        /// dropped its chart, and the chart check keeps such leftovers from being updated.
        /// </summary>
        private void UpdateInversionOfDataSources()
        {
            var inverted = (OutputModeParameter as IHaveDeviceStates)?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false;

            if (Ssc1ChartIsActive && _ssc1BinaryDataSource != null)
            {
                _ssc1BinaryDataSource.InvertStateSignal = inverted;
            }

            if (Ssc2ChartIsActive && _ssc2BinaryDataSource != null)
            {
                _ssc2BinaryDataSource.InvertStateSignal = inverted;
            }

            if (Ssc3ChartIsActive && _ssc3BinaryDataSource != null)
            {
                _ssc3BinaryDataSource.InvertStateSignal = inverted;
            }

            if (AlarmChartIsActive && _alarmBinaryDataSource != null)
            {
                _alarmBinaryDataSource.InvertStateSignal = inverted;
            }

            if (QualityChartIsActive && _qualityBinaryDataSource != null)
            {
                _qualityBinaryDataSource.InvertStateSignal = inverted;
            }

            if (CmChartIsActive && _cmBinaryDataSource != null)
            {
                _cmBinaryDataSource.InvertStateSignal = inverted;
            }
        }

        /// <summary>
        /// Rebuilds only on a real mismatch, then calls the base activation directly. Calling this
        /// class's override instead would subscribe both handlers a second time.
        /// </summary>
        private void OutputFunctionParameterValueChanged(object? sender, ValueChangedEventArgs<object?> e)
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
                base.ActivateContent();
            }
        }

        /// <summary>
        /// True when some chart is built but its state is now off. For example, clearing the SSC 2
        /// state while _ssc2BinaryChart is set makes the second term true.
        /// </summary>
        private bool ChartIsNotActiveButInitialized()
        {
            return (!Ssc1ChartShouldBeActive && Ssc1ChartIsActive) || (!Ssc2ChartShouldBeActive && Ssc2ChartIsActive) ||
                   (!Ssc3ChartShouldBeActive && Ssc3ChartIsActive) || (!AlarmChartShouldBeActive && AlarmChartIsActive) ||
                   (!QualityChartShouldBeActive && QualityChartIsActive) || (!CmChartShouldBeActive && CmChartIsActive);
        }

        /// <summary>
        /// True when some state is on but its chart is not built, such as the alarm state being set
        /// before any alarm chart exists.
        /// </summary>
        private bool ChartIsActiveButNotInitialized()
        {
            return (Ssc1ChartShouldBeActive && !Ssc1ChartIsActive) || (Ssc2ChartShouldBeActive && !Ssc2ChartIsActive) ||
                   (Ssc3ChartShouldBeActive && !Ssc3ChartIsActive) || (AlarmChartShouldBeActive && !AlarmChartIsActive) ||
                   (QualityChartShouldBeActive && !QualityChartIsActive) || (CmChartShouldBeActive && !CmChartIsActive);
        }

        /// <summary>
        /// The order matters: old components are disposed and the chart fields cleared before new
        /// charts are created, and graphs are attached last, once their charts exist.
        /// </summary>
        private void UpdateActiveCharts()
        {
            lock (_chartInstancesLock)
            {
                DisposeDeviceDocComponents();
                RemoveCharts();
                InitializeDeviceDocComponents();
                AddValueOverTimeGraphsToCharts();
            }
        }

        /// <summary>
        /// Clears only the chart fields, so every "is active" flag becomes false before the
        /// rebuild. The data source fields are left alone and are replaced only for charts that are
        /// built again.
        /// </summary>
        private void RemoveCharts()
        {
            _ssc1BinaryChart = null;
            _ssc2BinaryChart = null;
            _ssc3BinaryChart = null;
            _alarmBinaryChart = null;
            _qualityBinaryChart = null;
            _cmBinaryChart = null;
        }
    }
}

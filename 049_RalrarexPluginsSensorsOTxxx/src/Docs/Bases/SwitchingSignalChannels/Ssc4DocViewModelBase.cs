/*
 * Runs the SSC 4 document: a binary chart of the SSC 4 state, plus an optional bar chart of the
 * SSC 1 or SSC 2 switch counter that feeds SSC 4. The SSC 4 source selection parameter decides
 * which counter is shown, or none. InitializeDeviceDocComponents stores that parameter and builds
 * the charts, and every ShouldBeActive property reads it, so it must have run before activation.
 * ActivateContent rebuilds all charts when the existing counter chart no longer matches the
 * selection, then subscribes to the parameter's ValueChanged. A value change rebuilds only the
 * counter chart and the subtitle. Both rebuild paths are serialized by _chartInstancesLock.
 * Association also requires an IoLinkSensor model whose device model is an OT700DeviceModelBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.SwitchingSignalChannels
{
    #region using

    using System;
    using System.Collections.Generic;
    using Ralrarex.Common.Devices.IoLink;
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
    using Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels;
    using Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels;
    using Ralrarex.Visuals.ChartArea;
    using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
    using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
    using Ralrarex.Visuals.ChartArea.Components;
    using Ralrarex.Visuals.ChartArea.Configuration;
    using Ralrarex.Visuals.ChartArea.Types.Interfaces;
    using Ralrarex.Visuals.SensorPlugin;
    using Ralrarex.Visuals.SensorPlugin.Docs;
    using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
    using Caliburn.Micro;

    #endregion

    /// <summary>
    /// Base ViewModel for a docking window for <see cref="OT7xx"/> devices.
    /// </summary>
    public abstract class Ssc4DocViewModelBase : SscDocViewModelBase, IDependOnItemAndModel
    {
        #region private fields

        private IBinaryLineOverTimeChartAreaViewModel _ssc4BinaryChart;
        /// <summary>
        /// Re-fetched on each InitializeDeviceDocComponents. It is read live by the ShouldBeActive
        /// properties and UpdateSubTitle, and ActivateContent hooks its ValueChanged.
        /// </summary>
        private ISsc4SourceSelectionParameter _ssc4SourceSelectionParameter;

        /// <summary>
        /// Null when the source selection is disabled. Its Tag records which SscType it shows,
        /// which ActivateContent compares against the selection.
        /// </summary>
        private IBarOverTimeChartAreaViewModel _sscSwitchCountChart;
        /// <summary>
        /// Keeps a full rebuild and a counter-only rebuild from interleaving, so one cannot dispose
        /// charts while the other adds graphs.
        /// </summary>
        private readonly object _chartInstancesLock = new object();

        /// <summary>
        /// These properties query the parameter on each read, so they always reflect the current
        /// selection, not the state at build time.
        /// </summary>
        private bool NoSscSwitchCountShouldBeActive => _ssc4SourceSelectionParameter.IsDisabled();

        private bool Ssc1SwitchCountChartShouldBeActive => _ssc4SourceSelectionParameter.IsSsc1SwitchCounterActive();

        private bool Ssc2SwitchCountChartShouldBeActive => _ssc4SourceSelectionParameter.IsSsc2SwitchCounterActive();

        private bool SscSwitchCountChartIsInstantiated => _sscSwitchCountChart != null;

        #endregion

        protected Ssc4DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            // Initial value only; UpdateSubTitle overwrites it on every activation and selection
            // change.
            SubTitle = DocTitles.Ssc1Count;
        }

        /// <inheritdoc />
        public override string DisplayName
        {
            get { return DocTitles.Ssc4; }
        }

        /// <inheritdoc />
        public override int SortingIndex
        {
            get { return 3; }
        }

        /// <inheritdoc />
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            // Non-sensor models, including null, are rejected before the device model lookup.
            if (!(itemModel is IoLinkSensor ioLinkSensor))
            {
                return false;
            }

            if(!(_deviceModelManager.GetDeviceModelFor(ioLinkSensor) is OT700DeviceModelBase))
            {
                return false;
            }

            return IsMonitoringDoc
                ? item is SscsMonitoringTabbedDocViewModel
                : item is SscsParametrizationTabbedDocViewModel;
        }

        /// <inheritdoc />
        protected override void ActivateContent()
        {
            // Rebuilds the charts only when the existing switch-count chart no longer matches the
            // selected source. For example, a Tag of Ssc1 while SSC 2 is selected, or a chart that
            // still exists while the source is disabled. A null chart with an active source makes
            // the null-conditional compare yield null, which is not true, so a rebuild happens then.
            if (Ssc1SwitchCountChartShouldBeActive && _sscSwitchCountChart?.Tag.Equals(SscType.Ssc1) != true ||
                Ssc2SwitchCountChartShouldBeActive && _sscSwitchCountChart?.Tag.Equals(SscType.Ssc2) != true ||
                NoSscSwitchCountShouldBeActive && SscSwitchCountChartIsInstantiated)
            {
                UpdateActiveCharts();
            }

            // Runs on every activation, even when no rebuild was needed.
            UpdateSubTitle();

            // A handler is added on each activation and removed in DeactivateContent, so
            // activation and deactivation must stay paired or the handler fires more than once.
            _ssc4SourceSelectionParameter.ValueChanged += Ssc4SourceSelectionParameter_ValueChanged;
            base.ActivateContent();
        }

        /// <summary>
        /// Updates the charts, that are dependent on the active Ssc-Selection.
        /// </summary>
        protected virtual void UpdateActiveCharts()
        {
            // Order matters: the old components are disposed first, then the chart fields are
            // recreated, and only then can graphs and sliders be attached to them.
            lock (_chartInstancesLock)
            {
                DisposeDeviceDocComponents();
                InitializeDeviceDocComponents();
                AddValueOverTimeGraphsToCharts();
                AddStateOverTimeGraphsToCharts();
                AddChartSlidersToCharts();
            }
        }

        /// <inheritdoc />
        protected override void DeactivateContent()
        {
            base.DeactivateContent();
            // The parameter is set only during initialization, so it can still be null if
            // deactivation comes first.
            if (_ssc4SourceSelectionParameter != null)
            {
                _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
            }
        }

        /// <inheritdoc />
        protected override void DisposeDeviceDocComponents()
        {
            base.DisposeDeviceDocComponents();
            // Clearing the field makes SscSwitchCountChartIsInstantiated false and lets the
            // ActivateContent tag check see a missing chart.
            _sscSwitchCountChart = null;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceDocComponents()
        {
            // Fetched before the charts are built, because InitializeSscSwitchCountChart decides
            // through it whether to build and which counter to show.
            _ssc4SourceSelectionParameter = DeviceModel.GetParameter<ISsc4SourceSelectionParameter>();

            InitializeSsc4BinaryChart();
            InitializeSscSwitchCountChart();

            // With the source disabled there is no counter chart, so the binary chart is left
            // unpaired.
            if (SscSwitchCountChartIsInstantiated)
            {
                ChartUtils.BindFunctionOfTimeControlsReciprocal(_sscSwitchCountChart as IHaveTimeControls,
                    _ssc4BinaryChart as IHaveTimeControls,
                    TimeControls.XAxisMaxRange);
            }
        }

        /// <inheritdoc />
        protected override void AddValueOverTimeGraphsToCharts()
        {
            #region Ssc4

            var ssc4OtDs = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<ISsc4StateSignal>());

            _ssc4BinaryChart.SetGraph("SSC 4", ssc4OtDs, SignalColors.AlertColor);

            #endregion

            // Returns without effect when the source is disabled.
            AddValueOverTimeGraphsToSscSwitchCountChart();
        }

        /// <inheritdoc />
        protected override void AddChartSlidersToCharts()
        {
            // Only the counter chart gets sliders; the SSC 4 binary chart gets none.
            AddChartSliderToSscSwitchCountChart();
        }

        /// <summary>
        /// Rebuilds just the counter chart and leaves the SSC 4 binary chart and its graph in
        /// place.
        /// </summary>
        private void UpdateSscSwitchCountChart()
        {
            lock (_chartInstancesLock)
            {
                DisposeSscSwitchCountChart();

                InitializeSscSwitchCountChart();

                AddValueOverTimeGraphsToSscSwitchCountChart();

                AddChartSliderToSscSwitchCountChart();
            }
        }

        private void DisposeSscSwitchCountChart()
        {
            // The chart is disposed first. Its removal from DeviceDocComponents is then marshalled
            // to the UI thread through Caliburn's Execute.OnUIThread.
            _sscSwitchCountChart?.Dispose();

            if (DeviceDocComponents.Contains(_sscSwitchCountChart))
            {
                Execute.OnUIThread(() => DeviceDocComponents.Remove(_sscSwitchCountChart));
            }
            _sscSwitchCountChart = null;
        }

        private void InitializeSsc4BinaryChart()
        {
            _ssc4BinaryChart = AddDeviceDocComponent<IBinaryLineOverTimeChartAreaViewModel>(ChartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("SSC 4 State over Time"), CreateChartSettingSelector(ChartKeys.Ssc4Binary)));
        }

        private void InitializeSscSwitchCountChart()
        {
            // Disabled source: no chart is built and the field stays null.
            if (NoSscSwitchCountShouldBeActive)
            {
                return;
            }

            // The settings key follows the selection: Ssc1SwitchCount when SSC 1 is selected,
            // otherwise Ssc2SwitchCount.
            IChartSettingSelector chartKey = CreateChartSettingSelector(Ssc1SwitchCountChartShouldBeActive ? ChartKeys.Ssc1SwitchCount : ChartKeys.Ssc2SwitchCount);
            // The value range is fixed at 1 to 32000. The empty title is replaced just below
            // according to the selected counter.
            _sscSwitchCountChart = AddDeviceDocComponent<IBarOverTimeChartAreaViewModel>(ChartAreaFactory.CreateBarOverTimeChartAreaViewModel(new ChartTitle(string.Empty), 1d, 32000d, chartKey));

            if (Ssc1SwitchCountChartShouldBeActive)
            {
                _sscSwitchCountChart.Title = "SSC 1 Switch Counter over Time as Input of SSC 4";
                // This Tag is what ActivateContent compares to decide whether a rebuild is needed.
                _sscSwitchCountChart.Tag = SscType.Ssc1;
                return;
            }
            if (Ssc2SwitchCountChartShouldBeActive)
            {
                _sscSwitchCountChart.Title = "SSC 2 Switch Counter over Time as Input of SSC 4";
                _sscSwitchCountChart.Tag = SscType.Ssc2;
                return;
            }
            // Reached only when the selection is neither disabled nor an SSC 1 or SSC 2 counter.
            throw new ArgumentOutOfRangeException("ActualDeviceState");
        }

        private void AddValueOverTimeGraphsToSscSwitchCountChart()
        {
            if (NoSscSwitchCountShouldBeActive)
            {
                return;
            }

            if (Ssc1SwitchCountChartShouldBeActive)
            {
                // For example, with SSC 1 selected, the graph is titled "SSC 1" and reads the SSC
                // 1 switch-count parameter, with MDC state Ssc1 selecting the live signal.
                AddValueOverTimeGraphsToSscSwitchCountChart("SSC 1", DeviceModel.GetParameter<ISsc1SwitchCountParameter>(), MdcSourceParameter.States.Ssc1);
                return;
            }
            if (Ssc2SwitchCountChartShouldBeActive)
            {
                AddValueOverTimeGraphsToSscSwitchCountChart("SSC 2", DeviceModel.GetParameter<ISsc2SwitchCountParameter>(), MdcSourceParameter.States.Ssc2);
                return;
            }
            throw new ArgumentOutOfRangeException("ActualDeviceState");
        }

        private void AddChartSliderToSscSwitchCountChart()
        {
            if (NoSscSwitchCountShouldBeActive)
            {
                return;
            }

            // The sliders use SSC 4's switch mode, polarity and set points, because the counter
            // shown is SSC 4's input. Set point 2 is null when the device lacks it.
            var ssc1SwitchModeParameter = DeviceModel.GetParameter<ISsc4SwitchModeParameter>();
            var ssc1PolarityParameter = DeviceModel.GetParameter<ISsc4PolarityParameter>();
            var setPoint1Parameter = DeviceModel.GetParameter<ISsc4SetPoint1Parameter>();
            var setPoint2Parameter = DeviceModel.HasParameter<ISsc4SetPoint2Parameter>()
                ? DeviceModel.GetParameter<ISsc4SetPoint2Parameter>()
                : null;

            AddChartSlidersToChart(_sscSwitchCountChart, ssc1PolarityParameter, ssc1SwitchModeParameter, setPoint1Parameter, setPoint2Parameter);
        }

        private void AddValueOverTimeGraphsToSscSwitchCountChart(string graphTitle, INumericParameter switchCountParameter,  Enum activeStateForPdiSignal)
        {
            var measurementSignal = DeviceModel.GetSignal<IMeasurementValueSignal>();
            // Unlike the SSC 2 document, there is no HasParameter check here, so the device must
            // have an MDC source parameter whenever a counter is selected.
            var mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
            // All assigned MDC states except the one that selects the live signal.
            var notDropFlags = mdcSourceParameter.GetAssignedStateFlagsExcept(activeStateForPdiSignal);

            var mdcOtDs = new NumericMdcDependentOverTimeDataSource(mdcSourceParameter);
            // While the MDC state equals activeStateForPdiSignal, the graph follows the live
            // measurement signal. In every other assigned state it follows the switch-count
            // parameter.
            mdcOtDs.AddMdcDependentDataSourceSignal(measurementSignal , activeStateForPdiSignal);
            mdcOtDs.AddMdcDependentDataSourceParameter(switchCountParameter, notDropFlags);

            _sscSwitchCountChart.SetGraph(graphTitle, mdcOtDs, SignalColors.StationaryValueColor);
        }

        private void Ssc4SourceSelectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Calls the base methods rather than this class's overrides. That keeps this handler
            // subscribed while the counter chart is rebuilt between them.
            base.DeactivateContent();
            UpdateSscSwitchCountChart();
            UpdateSubTitle();

            base.ActivateContent();
        }

        private void UpdateSubTitle()
        {
            // The actual state is checked with a pattern test before casting, so any other type
            // falls through to the generic subtitle.
            var actualState = _ssc4SourceSelectionParameter.ActualStateFlag;
            if (actualState is Ssc4SourceSelectionParameter.States)
            {
                switch ((Ssc4SourceSelectionParameter.States)actualState)
                {
                    case Ssc4SourceSelectionParameter.States.Ssc1SwitchCounter:
                        SubTitle = DocTitles.Ssc1Count;
                        return;
                    case Ssc4SourceSelectionParameter.States.Ssc2SwitchCounter:
                        SubTitle = DocTitles.Ssc2Count;
                        return;
                }
            }

            // Fallback for a disabled selection or any state other than the two counter sources.
            SubTitle = "Switch Count";
        }
    }
}

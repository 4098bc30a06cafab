/*
 * Builds and maintains the charts of an input/output device page for a device model. The charts
 * shown depend on which switching channel (SSC 1, 2 or 4) feeds the digital output, on whether the
 * device has a distance or level parameter, and on analog-output additions.
 * InitializeDeviceDocComponents first caches the source parameters and then creates charts in
 * pairs whose time controls are bound together. AddValueOverTimeGraphsToCharts then fills them
 * with MDC-dependent data, and AddChartSlidersToCharts attaches set-point sliders. On activation,
 * and whenever the digital output source or the SSC 4 source selection changes, the wanted set of
 * charts is compared with the existing one, and on any mismatch everything is rebuilt under a
 * lock.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput
{
    /// <summary>
    /// Abstract page view model shared by the digital output 1 and output 2 pages. A derived class
    /// decides monitoring versus parametrization mode through IsMonitoringDoc.
    /// </summary>
    public abstract class InputOutputDocViewModelBase : DeviceDocBaseViewModel<UxxxDeviceModelBase>
    {
        /// <summary>
        /// Creates every chart area view model this page owns.
        /// </summary>
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Serializes full chart rebuilds in UpdateActiveCharts, which value-changed handlers can
        /// trigger.
        /// </summary>
        private readonly object _chartInstancesLock = new();

        /// <summary>
        /// Stationary two-point chart for the analog output mapping. It is null when not built or
        /// after DisposeDeviceDocComponents.
        /// </summary>
        private IStationaryChartAreaViewModel? _analogOutputChart;

        /// <summary>
        /// Source parameter of the digital output this page shows, either output 1 or output 2. It
        /// is set in InitializeEssentialParameters and dereferenced with the null-forgiving
        /// operator by the DigOutIsActive properties.
        /// </summary>
        private IDigitalOutputSourceParameter? _digitalOutputSourceParameter;
        /// <summary>
        /// Distance-over-time chart. It is paired with the SSC 1 or SSC 2 binary chart, and null
        /// whenever no such pair is shown.
        /// </summary>
        private ILineOverTimeChartAreaViewModel? _distanceChart;

        /// <summary>
        /// Level-over-time chart, paired like the distance chart with an SSC 1 or SSC 2 binary
        /// chart.
        /// </summary>
        private ILineOverTimeChartAreaViewModel? _levelChart;

        /// <summary>
        /// MDC source parameter. Its assigned states decide whether each graph shows a live signal
        /// or a parameter value.
        /// </summary>
        private ILongParameter? _mdcSourceParameter;

        /// <summary>
        /// State chart for SSC 1. It can be shared by the distance pair and the level pair.
        /// </summary>
        private IBinaryLineOverTimeChartAreaViewModel? _ssc1BinaryChart;

        /// <summary>
        /// Bar chart of the SSC 1 switch counter, shown only together with the SSC 4 binary chart.
        /// </summary>
        private IBarOverTimeChartAreaViewModel? _ssc1SwitchCountChart;
        /// <summary>
        /// State chart for SSC 2, used in the same pairings as the SSC 1 binary chart.
        /// </summary>
        private IBinaryLineOverTimeChartAreaViewModel? _ssc2BinaryChart;

        /// <summary>
        /// Bar chart of the SSC 2 switch counter, paired with the SSC 4 binary chart.
        /// </summary>
        private IBarOverTimeChartAreaViewModel? _ssc2SwitchCountChart;
        /// <summary>
        /// State chart for SSC 4. It is shared by whichever switch-counter chart is active.
        /// </summary>
        private IBinaryLineOverTimeChartAreaViewModel? _ssc4BinaryChart;

        /// <summary>
        /// Selects which switch counter feeds SSC 4. It decides between the SSC 1 and SSC 2 counter
        /// charts.
        /// </summary>
        private ISsc4SourceSelectionParameter? _ssc4SourceSelectionParameter;

        /// <summary>
        /// Not assigned in this class. When true, the page associates with the monitoring tab and
        /// the analog output sliders become read-only.
        /// </summary>
        protected bool IsMonitoringDoc;

        /// <summary>
        /// Only stores the factory. The charts are created later, in InitializeDeviceDocComponents.
        /// </summary>
        protected InputOutputDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        /// <summary>
        /// The analog chart is wanted if either analog-output addition type is present on the
        /// device model.
        /// </summary>
        private bool AnalogOutputChartShouldBeActive => DeviceModel.HasAddition<AnalogOutputAddition>() || DeviceModel.HasAddition<DeviceModelAdditions.UF300Additions.UF300AnalogOutputAddition>();

        /// <summary>
        /// The ShouldBeActive properties describe the desired layout from current parameter values.
        /// Because they dereference cached parameters with the null-forgiving operator,
        /// InitializeEssentialParameters must have run before any of them is read.
        /// </summary>
        private bool DistanceAndSsc1BinaryChartsShouldBeActive => Ssc1DigOutIsActive && DeviceModel.HasParameter<DistanceParameter>();

        private bool DistanceAndSsc2BinaryChartsShouldBeActive => Ssc2DigOutIsActive && DeviceModel.HasParameter<DistanceParameter>();

        private bool LevelAndSsc1BinaryChartsShouldBeActive => Ssc1DigOutIsActive && DeviceModel.HasParameter<LevelParameter>();

        private bool LevelAndSsc2BinaryChartsShouldBeActive => Ssc2DigOutIsActive && DeviceModel.HasParameter<LevelParameter>();

        /// <summary>
        /// True only when SSC 4 drives this digital output and its source selection reports the SSC
        /// 1 switch counter as active.
        /// </summary>
        private bool Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive => Ssc4DigOutIsActive && _ssc4SourceSelectionParameter!.IsSsc1SwitchCounterActive();

        private bool Ssc2SwitchCountAndSsc4BinaryChartsShouldBeActive => Ssc4DigOutIsActive && _ssc4SourceSelectionParameter!.IsSsc2SwitchCounterActive();

        /// <summary>
        /// The IsActive and AreActive properties describe what currently exists, judged by non-null
        /// chart fields. DisposeDeviceDocComponents resets them all to false.
        /// </summary>
        private bool AnalogOutputChartIsActive => _analogOutputChart != null;

        /// <summary>
        /// Also requires the parameter to still exist on the model, so a chart built for a
        /// parameter the model no longer has counts as inactive.
        /// </summary>
        private bool DistanceChartIsActive => _distanceChart != null && DeviceModel.HasParameter<DistanceParameter>();

        private bool LevelChartIsActive => _levelChart != null && DeviceModel.HasParameter<LevelParameter>();

        private bool DistanceAndSsc1BinaryChartsAreActive => DistanceChartIsActive && _ssc1BinaryChart != null;

        private bool DistanceAndSsc2BinaryChartsAreActive => DistanceChartIsActive && _ssc2BinaryChart != null;

        private bool LevelAndSsc1BinaryChartsAreActive => LevelChartIsActive && _ssc1BinaryChart != null;

        private bool LevelAndSsc2BinaryChartsAreActive => LevelChartIsActive && _ssc2BinaryChart != null;

        /// <summary>
        /// Switch-counter pairs are checked by the presence of both charts only. No device
        /// parameter is consulted.
        /// </summary>
        private bool Ssc1SwitchCountAndSsc4BinaryChartsAreActive => _ssc1SwitchCountChart != null && _ssc4BinaryChart != null;

        private bool Ssc2SwitchCountAndSsc4BinaryChartsAreActive => _ssc2SwitchCountChart != null && _ssc4BinaryChart != null;

        /// <summary>
        /// These three read the cached digital output source parameter, so they reflect its latest
        /// value each time they are evaluated.
        /// </summary>
        private bool Ssc1DigOutIsActive => _digitalOutputSourceParameter!.IsSsc1Active();

        private bool Ssc2DigOutIsActive => _digitalOutputSourceParameter!.IsSsc2Active();

        private bool Ssc4DigOutIsActive => _digitalOutputSourceParameter!.IsSsc4Active();

        /// <summary>
        /// Position of this page among the device pages.
        /// </summary>
        public override int SortingIndex => 2;

        /// <summary>
        /// Output 1 or output 2 is decided by the runtime type of the derived class, not by a
        /// stored flag.
        /// </summary>
        private bool IsDigitalOutput1Doc => this is InputOutputDoc1ViewModelBase;

        /// <summary>
        /// Ties the page to either the monitoring or the parametrization tabbed document, depending
        /// on IsMonitoringDoc.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return IsMonitoringDoc ?
                item is MonitoringTabbedDocViewModel :
                item is ParametrizationTabbedDocViewModel;
        }

        /// <summary>
        /// Rebuilds the charts first, but only when the wanted layout and the existing one differ.
        /// Then it hooks the value-changed handlers and activates the base content.
        /// </summary>
        protected override void ActivateContent()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
                UpdateActiveCharts();

            // Unsubscribing before subscribing keeps a single handler attached even if the page is
            // activated several times without a deactivation in between.
            _digitalOutputSourceParameter!.ValueChanged -= DigitalOutput1SourceParameter_ValueChanged;
            _digitalOutputSourceParameter!.ValueChanged += DigitalOutput1SourceParameter_ValueChanged;

            _ssc4SourceSelectionParameter!.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
            _ssc4SourceSelectionParameter.ValueChanged += Ssc4SourceSelectionParameter_ValueChanged;

            // Called last so that the base activation sees the charts as they are after any
            // rebuild.
            base.ActivateContent();
        }

        /// <summary>
        /// Detaches both handlers so that parameter changes no longer rebuild charts while the page
        /// is inactive. The null checks cover deactivation before the parameters were ever cached.
        /// </summary>
        protected override void DeactivateContent()
        {
            base.DeactivateContent();
            if (_digitalOutputSourceParameter != null)
                _digitalOutputSourceParameter.ValueChanged -= DigitalOutput1SourceParameter_ValueChanged;
            if (_ssc4SourceSelectionParameter != null)
                _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
        }

        /// <summary>
        /// Caches and refreshes the source parameters first, because every ShouldBeActive check
        /// below depends on them. It then builds at most one distance pair, one level pair and one
        /// switch-counter pair.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            InitializeEssentialParameters();

            // The analog output chart does not depend on the digital output source. It is built
            // whenever an analog-output addition implementing IAnalogOutputAddition exists.
            InitializeAnalogOutputChart();

            // SSC 1 wins over SSC 2 in this else-if. For example, with SSC 1 as the output source
            // and a DistanceParameter present, the SSC 1 binary chart and the distance chart are
            // created and their pause and x-range controls are linked.
            if (DistanceAndSsc1BinaryChartsShouldBeActive)
            {
                InitializeSsc1BinaryChart();
                InitializeDistanceChart();
                BindFunctionOfTimeControlsReciprocal(_distanceChart!, _ssc1BinaryChart!);
            }
            else if (DistanceAndSsc2BinaryChartsShouldBeActive)
            {
                InitializeSsc2BinaryChart();
                InitializeDistanceChart();
                BindFunctionOfTimeControlsReciprocal(_distanceChart!, _ssc2BinaryChart!);
            }

            // Checked independently of the distance block, so a device with both parameters gets
            // both pairs.
            if (LevelAndSsc1BinaryChartsShouldBeActive)
            {
                InitializeSsc1BinaryChart();
                InitializeLevelValueChart();
                BindFunctionOfTimeControlsReciprocal(_levelChart!, _ssc1BinaryChart!);
            }
            else if (LevelAndSsc2BinaryChartsShouldBeActive)
            {
                InitializeSsc2BinaryChart();
                InitializeLevelValueChart();
                BindFunctionOfTimeControlsReciprocal(_levelChart!, _ssc2BinaryChart!);
            }

            // The SSC 4 pairs show the selected switch counter next to the SSC 4 state. The SSC 1
            // counter takes precedence if both counters report active.
            if (Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive)
            {
                InitializeSsc4BinaryChart();
                InitializeSsc1SwitchCountChart();
                BindFunctionOfTimeControlsReciprocal(_ssc1SwitchCountChart!, _ssc4BinaryChart!);
            }
            else if (Ssc2SwitchCountAndSsc4BinaryChartsShouldBeActive)
            {
                InitializeSsc4BinaryChart();
                InitializeSsc2SwitchCountChart();
                BindFunctionOfTimeControlsReciprocal(_ssc2SwitchCountChart!, _ssc4BinaryChart!);
            }
        }

        /// <summary>
        /// Feeds data into charts that already exist. It checks the AreActive properties rather
        /// than the ShouldBeActive ones, so it never touches a null chart field for a pair that was
        /// not built.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            // A single measurement signal is shared by the distance, level and switch-counter
            // graphs. Each one shows it only in its own MDC state.
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();

            // The pair checks mirror those in InitializeDeviceDocComponents, including SSC 1
            // having priority over SSC 2.
            if (DistanceAndSsc1BinaryChartsAreActive)
            {
                SetDistanceLineGraphToDistanceChart(measurementValueSignal);
                var ssc1StateSignal = DeviceModel.GetSignal<Ssc1StateSignal>();
                SetSscXBinaryLineGraphToBinaryChart(_ssc1BinaryChart!, "SSC 1", ssc1StateSignal);
            }
            else if (DistanceAndSsc2BinaryChartsAreActive)
            {
                SetDistanceLineGraphToDistanceChart(measurementValueSignal);
                var ssc2StateSignal = DeviceModel.GetSignal<Ssc2StateSignal>();
                SetSscXBinaryLineGraphToBinaryChart(_ssc2BinaryChart!, "SSC 2", ssc2StateSignal);
            }

            if (LevelAndSsc1BinaryChartsAreActive)
            {
                SetLevelLineGraphToLevelChart(measurementValueSignal);
                var ssc1StateSignal = DeviceModel.GetSignal<Ssc1StateSignal>();
                SetSscXBinaryLineGraphToBinaryChart(_ssc1BinaryChart!, "SSC 1", ssc1StateSignal);
            }
            else if (LevelAndSsc2BinaryChartsAreActive)
            {
                SetLevelLineGraphToLevelChart(measurementValueSignal);
                var ssc2StateSignal = DeviceModel.GetSignal<Ssc2StateSignal>();
                SetSscXBinaryLineGraphToBinaryChart(_ssc2BinaryChart!, "SSC 2", ssc2StateSignal);
            }

            if (Ssc1SwitchCountAndSsc4BinaryChartsAreActive)
            {
                // The counter parameter supplies values for every assigned MDC state except the
                // SSC 1 stationary-value state. In that state the measurement signal is plotted
                // instead.
                var ssc1SwitchCount = DeviceModel.GetParameter<Ssc1SwitchCountParameter>();
                var remainingMdcStatesForSsc1SwitchCount =
                    _mdcSourceParameter!.GetAssignedStateFlagsExcept(MdcSourceParameter.States.SSC1_STATIONARY_VALUE);
                var ssc4StateSignal = DeviceModel.GetSignal<Ssc4StateSignal>();
                SetSscXBarLineGraphToCountChart(_ssc1SwitchCountChart!,
                    ssc1SwitchCount,
                    remainingMdcStatesForSsc1SwitchCount,
                    MdcSourceParameter.States.SSC1_STATIONARY_VALUE,
                    "SSC 1",
                    measurementValueSignal);
                SetSscXBinaryLineGraphToBinaryChart(_ssc4BinaryChart!, "SSC 4", ssc4StateSignal);
            }
            else if (Ssc2SwitchCountAndSsc4BinaryChartsAreActive)
            {
                var ssc2SwitchCount = DeviceModel.GetParameter<Ssc2SwitchCountParameter>();
                var remainingMdcStatesForSsc2SwitchCount =
                    _mdcSourceParameter!.GetAssignedStateFlagsExcept(MdcSourceParameter.States.SSC2_STATIONARY_VALUE);
                var ssc4StateSignal = DeviceModel.GetSignal<Ssc4StateSignal>();
                SetSscXBarLineGraphToCountChart(_ssc2SwitchCountChart!,
                    ssc2SwitchCount,
                    remainingMdcStatesForSsc2SwitchCount,
                    MdcSourceParameter.States.SSC2_STATIONARY_VALUE,
                    "SSC 2",
                    measurementValueSignal);
                SetSscXBinaryLineGraphToBinaryChart(_ssc4BinaryChart!, "SSC 4", ssc4StateSignal);
            }
        }

        /// <summary>
        /// Adds the analog output range sliders, then set-point sliders to whichever over-time
        /// chart is active for the current output source. These set-point sliders are always
        /// created with readOnly false, unlike the analog sliders, which follow IsMonitoringDoc.
        /// </summary>
        protected override void AddChartSlidersToCharts()
        {
            SetChartSliderToAnalogOutputChart();

            // These locals are reused across the blocks below. Each block assigns every one it
            // passes on, so no value leaks from an earlier block.
            ILongParameter? switchSetPoint1, switchSetPoint2, switchMode, switchPolarity;

            // Distance sliders pass set point 2 and the switch mode only when the model has them.
            // A model without them gets null, which leaves a single set point.
            if (DistanceChartIsActive)
            {
                if (Ssc1DigOutIsActive)
                {
                    switchSetPoint1 = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
                    switchSetPoint2 = DeviceModel.HasParameter<Ssc1SetPoint2Parameter>() ? DeviceModel.GetParameter<Ssc1SetPoint2Parameter>() : null;
                    switchMode = DeviceModel.HasParameter<Ssc1SwitchModeParameter>() ? DeviceModel.GetParameter<Ssc1SwitchModeParameter>() : null;
                    switchPolarity = DeviceModel.GetParameter<Ssc1PolarityParameter>();
                    _distanceChart!.SetChartSliderToChart(
                        switchSetPoint1,
                        switchSetPoint2,
                        switchMode,
                        switchPolarity,
                        readOnly: false);
                }
                else if (Ssc2DigOutIsActive)
                {
                    switchSetPoint1 = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();
                    switchSetPoint2 = DeviceModel.HasParameter<Ssc2SetPoint2Parameter>() ? DeviceModel.GetParameter<Ssc2SetPoint2Parameter>() : null;
                    switchMode = DeviceModel.HasParameter<Ssc2SwitchModeParameter>() ? DeviceModel.GetParameter<Ssc2SwitchModeParameter>() : null;
                    switchPolarity = DeviceModel.GetParameter<Ssc2PolarityParameter>();
                    _distanceChart!.SetChartSliderToChart(
                        switchSetPoint1,
                        switchSetPoint2,
                        switchMode,
                        switchPolarity,
                        readOnly: false);
                }
            }

            // The level chart always receives only set point 1 and the polarity. Set point 2 and
            // the switch mode are passed as null.
            if (LevelChartIsActive)
            {
                if (Ssc1DigOutIsActive)
                {
                    switchSetPoint1 = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
                    switchPolarity = DeviceModel.GetParameter<Ssc1PolarityParameter>();
                    _levelChart!.SetChartSliderToChart(
                        switchSetPoint1,
                        null,
                        null,
                        switchPolarity,
                        readOnly: false);
                }
                else if (Ssc2DigOutIsActive)
                {
                    switchSetPoint1 = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();
                    switchPolarity = DeviceModel.GetParameter<Ssc2PolarityParameter>();
                    _levelChart!.SetChartSliderToChart(
                        switchSetPoint1,
                        null,
                        null,
                        switchPolarity,
                        readOnly: false);
                }
            }

            // The SSC 4 set points are fetched unconditionally here. They are only attached if one
            // of the switch-counter pairs exists.
            if (Ssc4DigOutIsActive)
            {
                switchSetPoint1 = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
                switchSetPoint2 = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
                switchMode = DeviceModel.GetParameter<Ssc4SwitchModeParameter>();
                switchPolarity = DeviceModel.GetParameter<Ssc4PolarityParameter>();

                if (Ssc1SwitchCountAndSsc4BinaryChartsAreActive)
                {
                    _ssc1SwitchCountChart!.SetChartSliderToChart(
                        switchSetPoint1,
                        switchSetPoint2,
                        switchMode,
                        switchPolarity,
                        readOnly: false);
                }

                if (Ssc2SwitchCountAndSsc4BinaryChartsAreActive)
                {
                    _ssc2SwitchCountChart!.SetChartSliderToChart(
                        switchSetPoint1,
                        switchSetPoint2,
                        switchMode,
                        switchPolarity,
                        readOnly: false);
                }
            }
        }

        /// <summary>
        /// After the base disposal, every chart field is cleared so the AreActive checks report
        /// false and the next initialization starts from nothing. The cached parameters are kept.
        /// </summary>
        protected override void DisposeDeviceDocComponents()
        {
            base.DisposeDeviceDocComponents();
            _distanceChart = null;
            _levelChart = null;
            _ssc1SwitchCountChart = null;
            _ssc2SwitchCountChart = null;
            _analogOutputChart = null;

            _ssc1BinaryChart = null;
            _ssc2BinaryChart = null;
            _ssc4BinaryChart = null;
        }

        /// <summary>
        /// Must run before any ShouldBeActive or DigOutIsActive property is read, since those use
        /// the null-forgiving operator on these fields.
        /// </summary>
        private void InitializeEssentialParameters()
        {
            if (IsDigitalOutput1Doc)
                _digitalOutputSourceParameter = DeviceModel.GetParameter<IDigitalOutput1SourceParameter>();
            else
                _digitalOutputSourceParameter = DeviceModel.GetParameter<IDigitalOutput2SourceParameter>();

            _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
            _ssc4SourceSelectionParameter = DeviceModel.GetParameter<ISsc4SourceSelectionParameter>();

            // Each source parameter is refreshed before it is used to choose charts, so the
            // decision rests on current values.
            _mdcSourceParameter.UpdateIfDynamicOrNotInSync();
            _digitalOutputSourceParameter.UpdateIfDynamicOrNotInSync();
            _ssc4SourceSelectionParameter.UpdateIfDynamicOrNotInSync();
        }

        /// <summary>
        /// True if any wanted chart or pair is missing. Together with
        /// ChartIsNotActiveButInitialized it decides whether a rebuild is needed.
        /// </summary>
        private bool ChartIsActiveButNotInitialized()
        {
            return (AnalogOutputChartShouldBeActive && !AnalogOutputChartIsActive) ||
                   (DistanceAndSsc1BinaryChartsShouldBeActive && !DistanceAndSsc1BinaryChartsAreActive) ||
                   (DistanceAndSsc2BinaryChartsShouldBeActive && !DistanceAndSsc2BinaryChartsAreActive) ||
                   (LevelAndSsc1BinaryChartsShouldBeActive && !LevelAndSsc1BinaryChartsAreActive) ||
                   (LevelAndSsc2BinaryChartsShouldBeActive && !LevelAndSsc2BinaryChartsAreActive) ||
                   (Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive && !Ssc1SwitchCountAndSsc4BinaryChartsAreActive) ||
                   (Ssc2SwitchCountAndSsc4BinaryChartsShouldBeActive && !Ssc2SwitchCountAndSsc4BinaryChartsAreActive);
        }

        /// <summary>
        /// True if any existing chart or pair is no longer wanted. For example, switching the
        /// output source from SSC 1 to SSC 2 makes the distance-and-SSC-1 term true and triggers a
        /// rebuild.
        /// </summary>
        private bool ChartIsNotActiveButInitialized()
        {
            return (!AnalogOutputChartShouldBeActive && AnalogOutputChartIsActive) ||
                   (!DistanceAndSsc1BinaryChartsShouldBeActive && DistanceAndSsc1BinaryChartsAreActive) ||
                   (!DistanceAndSsc2BinaryChartsShouldBeActive && DistanceAndSsc2BinaryChartsAreActive) ||
                   (!LevelAndSsc1BinaryChartsShouldBeActive && LevelAndSsc1BinaryChartsAreActive) ||
                   (!LevelAndSsc2BinaryChartsShouldBeActive && LevelAndSsc2BinaryChartsAreActive) ||
                   (!Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive && Ssc1SwitchCountAndSsc4BinaryChartsAreActive) ||
                   (!Ssc2SwitchCountAndSsc4BinaryChartsShouldBeActive && Ssc2SwitchCountAndSsc4BinaryChartsAreActive) ||
                   (!Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive && Ssc1SwitchCountAndSsc4BinaryChartsAreActive);
        }

        /// <summary>
        /// The title names the SSC that drives the output. The value axis is configured from the
        /// distance parameter.
        /// </summary>
        private void InitializeDistanceChart()
        {
            var title = "Distance over Time";
            if (Ssc1DigOutIsActive)
                title += " as Input of SSC 1";
            else if (Ssc2DigOutIsActive)
                title += " as Input of SSC 2";
            var chartTitle = new ChartTitle(title);
            var valueAxis = new ChartAxisConfig(DeviceModel.GetParameter<IDistanceParameter>());

            // AddDeviceDocComponent registers the chart with the base page and returns it, so it
            // is covered by DisposeDeviceDocComponents.
            _distanceChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                    chartTitle,
                    valueAxis,
                    CreateChartSettingSelector(ChartKeys.Distance)));

            // The y range comes from the SSC 1 set point 1 limits whenever the model has that
            // parameter, whichever SSC is active. Without the parameter the axis keeps its default
            // range.
            if (!DeviceModel.HasParameter<Ssc1SetPoint1Parameter>())
                return;

            var switchPoint = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
            if (switchPoint != null)
                _distanceChart.SetAxisYRangeByCode(switchPoint.Limiter.Min, switchPoint.Limiter.Max);
        }

        /// <summary>
        /// Same as the distance chart, except that no y range is set from a set-point limiter.
        /// </summary>
        private void InitializeLevelValueChart()
        {
            var title = "Level over Time";
            if (Ssc1DigOutIsActive)
                title += " as Input of SSC 1";
            else if (Ssc2DigOutIsActive)
                title += " as Input of SSC 2";
            var chartTitle = new ChartTitle(title);
            var valueAxis = new ChartAxisConfig(DeviceModel.GetParameter<ILevelParameter>());

            _levelChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                    chartTitle,
                    valueAxis,
                    CreateChartSettingSelector(ChartKeys.Level)));
        }

        /// <summary>
        /// Bar chart with fixed numeric bounds passed to the factory. Its setting key keeps its
        /// chart settings separate from those of the SSC 2 counter chart.
        /// </summary>
        private void InitializeSsc1SwitchCountChart()
        {
            var chartTitle = new ChartTitle("SSC 1 Switch Counter over Time as Input of SSC 4");
            _ssc1SwitchCountChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(
                    chartTitle,
                    1,
                    2.147483e+6,
                    CreateChartSettingSelector(ChartKeys.Ssc1SwitchCount)));
        }

        /// <summary>
        /// Counterpart of the SSC 1 counter chart, differing only in its title and setting key.
        /// </summary>
        private void InitializeSsc2SwitchCountChart()
        {
            var chartTitle = new ChartTitle("SSC 2 Switch Counter over Time as Input of SSC 4");
            _ssc2SwitchCountChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(
                    chartTitle,
                    1,
                    2.147483e+6,
                    CreateChartSettingSelector(ChartKeys.Ssc2SwitchCount)));
        }

        /// <summary>
        /// The title includes the output number derived from the page type, for example "SSC 1
        /// State over Time as Digital Output 2" on an output 2 page.
        /// </summary>
        private void InitializeSsc1BinaryChart()
        {
            var digOut = IsDigitalOutput1Doc ? "1" : "2";
            var title = "SSC 1 State over Time as Digital Output " + digOut;
            var chartTitle = new ChartTitle(title);

            _ssc1BinaryChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                    chartTitle,
                    CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
        }

        private void InitializeSsc2BinaryChart()
        {
            var digOut = IsDigitalOutput1Doc ? "1" : "2";
            var title = "SSC 2 State over Time as Digital Output " + digOut;
            var chartTitle = new ChartTitle(title);

            _ssc2BinaryChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                    chartTitle,
                    CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
        }

        /// <summary>
        /// Built for either switch-counter pair. Both pairs share this field and the same setting
        /// key.
        /// </summary>
        private void InitializeSsc4BinaryChart()
        {
            var digOut = IsDigitalOutput1Doc ? "1" : "2";
            var title = "SSC 4 State over Time as Digital Output " + digOut;
            var chartTitle = new ChartTitle(title);

            _ssc4BinaryChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                    chartTitle,
                    CreateChartSettingSelector(ChartKeys.Ssc4Binary)));
        }

        /// <summary>
        /// Does nothing when no IAnalogOutputAddition exists, so _analogOutputChart stays null and
        /// AnalogOutputChartIsActive stays false.
        /// </summary>
        private void InitializeAnalogOutputChart()
        {
            var analogOutputAddition = DeviceModel?.GetAddition<IAnalogOutputAddition>();
            if (analogOutputAddition != null)
            {
                var analogSetPoint1 = DeviceModel.GetParameter<AnalogOutputMinValueLongParameter>();
                var analogSetPoint2 = DeviceModel.GetParameter<AnalogOutputMaxValueLongParameter>();
                var distanceSetPoint1 = DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>();
                var distanceSetPoint2 = DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>();

                // X is the process (distance) range and Y is the analog output range. The
                // addition's explicit distance range takes priority; each bound falls back to the
                // limiter of its own set-point parameter when the addition gives null.
                var twoPointParameterSet =
                    new TwoPointParameterSet(distanceSetPoint1, distanceSetPoint2, analogSetPoint1, analogSetPoint2)
                    {
                        MinX = analogOutputAddition.DistanceMinRange ?? distanceSetPoint1.Limiter.Min,
                        MaxX = analogOutputAddition.DistanceMaxRange ?? distanceSetPoint2.Limiter.Max,
                        XFactor = analogOutputAddition.DistanceScalingFactor,
                        YFactor = analogSetPoint1.Factor,
                        MinY = analogSetPoint1.Limiter.Min,
                        MaxY = analogSetPoint2.Limiter.Max
                    };
                // The data source draws the line between the two configured points from the
                // parameter set.
                var twoPointStationaryDataSource =
                    new TwoPointStationaryDataSource(twoPointParameterSet, false);
                // Both axes reuse the bounds computed in the parameter set, so the line and the
                // axes share one range.
                var chartXAxis = new ChartAxisConfig("Distance", Ralrarex.Common.Utils.Unit.None, twoPointParameterSet.MinX, twoPointParameterSet.MaxX);
                var chartYAxis = new ChartAxisConfig("Output " + analogOutputAddition.AnalogOutputType, analogOutputAddition.AnalogOutputUnit,
                    twoPointParameterSet.MinY, twoPointParameterSet.MaxY);
                var chartTitle = new ChartTitle("Analog Output Configuration");

                _analogOutputChart = AddDeviceDocComponent(
                    _chartAreaFactory.CreateStationaryChartAreaViewModel(
                        chartTitle,
                        chartXAxis,
                        chartYAxis,
                        CreateChartSettingSelector(ChartKeys.AnalogOutputConfiguration)));

                // A single unnamed line is drawn. The toolbar is hidden because this chart is not
                // time-based.
                _analogOutputChart.AddLineGraph("", twoPointStationaryDataSource, SignalColors.StationaryValueColor);
                _analogOutputChart.IsToolbarVisible = false;
            }
        }

        /// <summary>
        /// Full rebuild in a fixed order: dispose, create charts, add graphs, then sliders. Graphs
        /// and sliders dereference chart fields, so they can only come after creation. The lock
        /// keeps two rebuilds from interleaving.
        /// </summary>
        private void UpdateActiveCharts()
        {
            lock (_chartInstancesLock)
            {
                DisposeDeviceDocComponents();
                InitializeDeviceDocComponents();
                AddValueOverTimeGraphsToCharts();
                AddStateOverTimeGraphsToCharts();
                AddChartSlidersToCharts();
            }
        }

        /// <summary>
        /// Clears previous graphs first, so a repeated call does not stack duplicate Level graphs.
        /// </summary>
        private void SetLevelLineGraphToLevelChart(INumericSignal measurementValueSignal)
        {
            _levelChart!.ClearGraphs();

            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var levelParameter = DeviceModel.GetParameter<LevelParameter>();

            // Here the data source takes the MDC parameter freshly fetched from the model, while
            // the remaining states come from the cached field.
            var dataSource = new NumericMdcDependentOverTimeDataSource(mdcSourceParameter);
            var remainingMdcStates = _mdcSourceParameter!.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Level);

            // The live measurement is plotted while the MDC is in the Level state. The
            // LevelParameter value covers every other assigned state.
            dataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, MdcSourceParameter.States.Level);
            dataSource.AddMdcDependentDataSourceParameter(levelParameter, remainingMdcStates);

            _levelChart.AddGraph("Level", dataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Same split as the level graph, but keyed on the Distance MDC state and built entirely
        /// from the cached MDC parameter.
        /// </summary>
        private void SetDistanceLineGraphToDistanceChart(INumericSignal measurementValueSignal)
        {
            _distanceChart!.ClearGraphs();

            var distanceParameter = DeviceModel.GetParameter<DistanceParameter>();

            var dataSource = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter!);
            var remainingMdcStates = _mdcSourceParameter!.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Distance);

            dataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, MdcSourceParameter.States.Distance);
            dataSource.AddMdcDependentDataSourceParameter(distanceParameter, remainingMdcStates);

            _distanceChart.AddGraph("Distance", dataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Shared by both switch-counter charts. The caller passes the state in which the live
        /// measurement is shown, plus the remaining states in which the counter parameter is shown.
        /// </summary>
        private void SetSscXBarLineGraphToCountChart(
            IBarOverTimeChartAreaViewModel barOverTimeChartAreaVm,
            ILongParameter sscXCountParameter,
            IEnumerable<Enum> remainingMdcStates,
            Enum requiredState,
            string graphTitle,
            INumericSignal measurementValueSignal)
        {
            barOverTimeChartAreaVm.ClearGraphs();

            var dataSource = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter!);
            dataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, requiredState);
            dataSource.AddMdcDependentDataSourceParameter(sscXCountParameter, remainingMdcStates);

            // SetGraph is used rather than AddGraph, after ClearGraphs has removed any existing
            // graph.
            barOverTimeChartAreaVm.SetGraph(graphTitle, dataSource, SignalColors.StationaryValueColor);
        }

        /// <summary>
        /// Sliders are added only for the concrete AnalogOutputAddition type and assume
        /// _analogOutputChart is already built. The horizontal pair edits the process range and the
        /// vertical pair edits the output range.
        /// </summary>
        private void SetChartSliderToAnalogOutputChart()
        {
            var analogOutputAddition = DeviceModel?.GetAddition<AnalogOutputAddition>();

            if (analogOutputAddition != null)
            {
                // KeepSliderInChartRange holds the sliders within the axes computed in
                // InitializeAnalogOutputChart. They are read-only on the monitoring page.
                _analogOutputChart!.AddRangeSlider(new ChartRangeSliderConfig
                {
                    Orientation = SliderOrientation.Horizontal,
                    KeepSliderInChartRange = true,
                    ParameterLowerSlider = DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>(),
                    TitleLowerSlider = "Min. distance",
                    ParameterUpperSlider = DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>(),
                    TitleUpperSlider = "Max. distance",
                    IsReadOnly = IsMonitoringDoc
                });

                _analogOutputChart.AddRangeSlider(new ChartRangeSliderConfig
                {
                    Orientation = SliderOrientation.Vertical,
                    KeepSliderInChartRange = true,
                    ParameterLowerSlider = DeviceModel.GetParameter<AnalogOutputMinValueLongParameter>(),
                    TitleLowerSlider = "Min. " + analogOutputAddition.AnalogOutputType,
                    ParameterUpperSlider = DeviceModel.GetParameter<AnalogOutputMaxValueLongParameter>(),
                    TitleUpperSlider = "Max. " + analogOutputAddition.AnalogOutputType,
                    IsReadOnly = IsMonitoringDoc
                });
            }
        }

        /// <summary>
        /// Shared by both value-changed handlers. It rebuilds only on a layout mismatch, then
        /// reruns the base activation so the new components are activated like those built in
        /// ActivateContent.
        /// </summary>
        private void UpdateAndActivateChartsIfNecessary()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
                base.ActivateContent();
            }
        }

        /// <summary>
        /// A change of SSC 4 source can swap between the SSC 1 and SSC 2 switch-counter pairs.
        /// </summary>
        private void Ssc4SourceSelectionParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
        {
            UpdateAndActivateChartsIfNecessary();
        }

        /// <summary>
        /// Attached to whichever output source parameter this page caches, output 1 or output 2. A
        /// change can switch the page to a different set of charts.
        /// </summary>
        private void DigitalOutput1SourceParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
        {
            UpdateAndActivateChartsIfNecessary();
        }

        /// <summary>
        /// Links pause state and x-axis maximum range in both directions between two over-time
        /// charts. The casts yield null for a chart that does not implement IHaveTimeControls.
        /// </summary>
        private static void BindFunctionOfTimeControlsReciprocal(
            IChartAreaViewModel firstChartWithTimeControls,
            IChartAreaViewModel secondChartWithTimeControls)
        {
            ChartUtils.BindFunctionOfTimeControlsReciprocal(
                firstChartWithTimeControls as IHaveTimeControls,
                secondChartWithTimeControls as IHaveTimeControls,
                TimeControls.IsPaused | TimeControls.XAxisMaxRange);
        }

        /// <summary>
        /// Plots an SSC state signal as a binary line in the alert color, replacing any graph
        /// already set on that chart.
        /// </summary>
        private static void SetSscXBinaryLineGraphToBinaryChart(
            IBinaryLineOverTimeChartAreaViewModel sscBinaryChart,
            string title,
            IStateSignal signal)
        {
            var dataSource = new BinaryOverTimeSignalDataSource(signal, false);
            sscBinaryChart.SetGraph(title, dataSource, SignalColors.AlertColor);
        }
    }
}

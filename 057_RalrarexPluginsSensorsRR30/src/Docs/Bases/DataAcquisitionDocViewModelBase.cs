/*
 * Builds the over-time charts of a device document and keeps them matched to two device
 * parameters: the MDC source parameter and the SSC 4 source selection parameter. The
 * *ShouldBeActive properties work out which charts the current parameter values call for, and the
 * *IsActive properties report which chart fields are non-null. On activation, and on every value
 * change of either parameter, the two sets are compared. On any mismatch, UpdateActiveCharts runs
 * under a lock: it disposes all chart components, recreates them, then attaches value graphs,
 * state graphs and set-point sliders in that order. When exactly two charts are created, their
 * time controls are bound to each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.RR30.Additions.MDC;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.RR30.Docs.Parametrization;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Bases;

/// <summary>
/// deviceModelManager is passed to the base document; chartAreaFactory creates every chart view
/// model in the Initialize*Chart methods.
/// </summary>
public abstract class DataAcquisitionDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
    : DeviceDocBaseViewModel<RR30DeviceModelBase>(deviceModelManager)
{
    /// <summary>
    /// UpdateActiveCharts is the only place that takes this lock, so its dispose-and-rebuild
    /// sequence is one unit.
    /// </summary>
    private readonly object _chartInstancesLock = new();

    /// <summary>
    /// Assigned in InitializeEssentialParameters. Every *ShouldBeActive property reads it, so
    /// ActivateContent and the value-changed handlers require InitializeDeviceDocComponents to have
    /// run first.
    /// </summary>
    private IMdcSourceParameter _mdcSourceParameter = null!;

    /// <summary>
    /// A null chart field means that chart does not currently exist; the *IsActive properties below
    /// rely on this.
    /// </summary>
    private ILineOverTimeChartAreaViewModel? _distanceOrDistance1Chart;

    private ILineOverTimeChartAreaViewModel? _distance2Chart;

    private ILineOverTimeChartAreaViewModel? _velocityChart;

    private ILineOverTimeChartAreaViewModel? _amplitudeOrAmplitude1Chart;

    private ILineOverTimeChartAreaViewModel? _amplitude2Chart;

    /// <summary>
    /// Bar charts for the switch counters. SSC 1 and SSC 2 feed SSC 4 when the SSC 4 chart exists.
    /// </summary>
    private IBarOverTimeChartAreaViewModel? _ssc1SwitchCountChart;

    private IBarOverTimeChartAreaViewModel? _ssc2SwitchCountChart;

    private IBarOverTimeChartAreaViewModel? _ssc4SwitchCountChart;

    /// <summary>
    /// Like _mdcSourceParameter, this is set only by InitializeEssentialParameters.
    /// </summary>
    private ISsc4SourceSelectionParameter _ssc4SourceSelectionParameter = null!;

    /// <summary>
    /// Selects which tab type IsAssociatedWithItem accepts.
    /// </summary>
    protected bool IsMonitoringDoc;

    public override string DisplayName => DocTitles.DataAcquisition;

    public override int SortingIndex => 0;

    /// <summary>
    /// When an SSC 1 or SSC 2 chart is wanted and no SSC 4 chart exists, the distance chart is also
    /// required, because AddChartSlidersToCharts places that SSC's set-point sliders on it.
    /// Example: MDC source SSC 1, no SSC 4 chart, so this is true even though distance is not the
    /// MDC source.
    /// </summary>
    private bool DistanceOrDistance1ChartShouldBeActive => _mdcSourceParameter.IsDistanceOrDistance1Active() ||
                                                         Distance1ChartShouldOnlyBeVisibleForAmplitudeInId5007 ||
                                                         Ssc1SwitchCountChartShouldBeActive && !Ssc4SwitchCountChartIsActive ||
                                                         Ssc2SwitchCountChartShouldBeActive && !Ssc4SwitchCountChartIsActive;

    /// <summary>
    /// On the 5007 model, the Amplitude 2 state also calls for this distance chart.
    /// </summary>
    private bool Distance2ChartShouldBeActive => _mdcSourceParameter.IsDistance2Active() ||
                                               Distance2ChartShouldOnlyBeVisibleForAmplitudeInId5007;

    /// <summary>
    /// Example: MDC source SSC 4, with the SSC 4 chart already created and SSC 4 set to use the SSC
    /// 1 counter, makes this true. Because it reads the SSC 4 chart's existence rather than its
    /// wish, the result depends on creation order during initialization.
    /// </summary>
    private bool Ssc1SwitchCountChartShouldBeActive => _mdcSourceParameter.IsSsc1Active() ||
                                                        (Ssc4SwitchCountChartIsActive && _ssc4SourceSelectionParameter.IsSsc1SwitchCounterActive());

    private bool Ssc2SwitchCountChartShouldBeActive => _mdcSourceParameter.IsSsc2Active() ||
                                                        (Ssc4SwitchCountChartIsActive && _ssc4SourceSelectionParameter.IsSsc2SwitchCounterActive());

    /// <summary>
    /// Only the velocity MDC state calls for the velocity chart.
    /// </summary>
    private bool VelocityChartShouldBeActive => _mdcSourceParameter.IsVelocityActive();

    /// <summary>
    /// Selecting Distance 1 also calls for the amplitude 1 chart. Distance 2 does the same for
    /// amplitude 2 below.
    /// </summary>
    private bool AmplitudeOrAmplitude1ChartShouldBeActive => _mdcSourceParameter.IsAmplitudeOrAmplitude1Active() ||
                                                           _mdcSourceParameter.IsDistance1Active();

    private bool Amplitude2ChartShouldBeActive => _mdcSourceParameter.IsAmplitude2Active() ||
                                                  _mdcSourceParameter.IsDistance2Active();

    /// <summary>
    /// Only the SSC 4 MDC state calls for the SSC 4 chart; it does not depend on any other chart.
    /// </summary>
    private bool Ssc4SwitchCountChartShouldBeActive => _mdcSourceParameter.IsSsc4Active();

    /// <summary>
    /// Only on the 5007 model do the amplitude states also call for the matching distance chart.
    /// </summary>
    private bool Distance1ChartShouldOnlyBeVisibleForAmplitudeInId5007 => DeviceModel is RR30DeviceModel5007 && _mdcSourceParameter.IsAmplitudeOrAmplitude1Active();
    private bool Distance2ChartShouldOnlyBeVisibleForAmplitudeInId5007 => DeviceModel is RR30DeviceModel5007 && _mdcSourceParameter.IsAmplitude2Active();

    /// <summary>
    /// These read current state only: true exactly when the chart field is non-null.
    /// </summary>
    private bool DistanceOrDistance1ChartIsActive => _distanceOrDistance1Chart != null;
    private bool Distance2ChartIsActive => _distance2Chart != null;
    private bool VelocityChartIsActive => _velocityChart != null;
    private bool AmplitudeOrAmplitude1ChartIsActive => _amplitudeOrAmplitude1Chart != null;
    private bool Amplitude2ChartIsActive => _amplitude2Chart != null;
    private bool Ssc1SwitchCountChartIsActive => _ssc1SwitchCountChart != null;
    private bool Ssc2SwitchCountChartIsActive => _ssc2SwitchCountChart != null;
    private bool Ssc4SwitchCountChartIsActive => _ssc4SwitchCountChart != null;

    /// <summary>
    /// A monitoring document pairs with the monitoring tab; any other pairs with the
    /// parametrization tab.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => IsMonitoringDoc ? item is MonitoringTabbedDocViewModel : item is ParametrizationTabbedDocViewModel;


    /// <summary>
    /// A full rebuild happens only when the desired and existing charts differ. This catches
    /// parameter changes made while the document was inactive and its handlers were detached.
    /// </summary>
    protected override void ActivateContent()
    {
        if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
        {
            UpdateActiveCharts();
        }

        // Removing the handler before adding it keeps a single subscription, even when
        // ActivateContent runs several times without a deactivation in between.
        _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
        _mdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;

        _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
        _ssc4SourceSelectionParameter.ValueChanged += Ssc4SourceSelectionParameter_ValueChanged;

        base.ActivateContent();
    }

    /// <summary>
    /// The base is deactivated first, then the handlers are detached, so parameter changes no
    /// longer rebuild charts while inactive. The next ActivateContent's mismatch check picks up any
    /// such changes.
    /// </summary>
    protected override void DeactivateContent()
    {
        base.DeactivateContent();

        if (DeviceModel != null)
        {
            _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
        }

        if (DeviceModel != null)
        {
            _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
        }
    }

    /// <summary>
    /// Chart fields are null on entry when reached from UpdateActiveCharts, so the *IsActive reads
    /// below see only charts created in this pass. The essential parameters must be loaded first,
    /// since every *ShouldBeActive property reads them.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
        InitializeEssentialParameters();
        List<IChartAreaViewModel> chartAreaViewModelList = [];

        // The SSC 4 chart is created first. The SSC 1 and SSC 2 wishes and chart titles, and the
        // distance wish, test whether it exists.
        if (Ssc4SwitchCountChartShouldBeActive)
        {
            InitializeSsc4SwitchCountChart();
            chartAreaViewModelList.Add(_ssc4SwitchCountChart!);
        }

        // SSC 1 and SSC 2 charts are mutually exclusive here; SSC 1 wins if both are wanted.
        if (Ssc1SwitchCountChartShouldBeActive)
        {
            InitializeSsc1SwitchCountChart();
            chartAreaViewModelList.Add(_ssc1SwitchCountChart!);
        }
        else if (Ssc2SwitchCountChartShouldBeActive)
        {
            InitializeSsc2SwitchCountChart();
            chartAreaViewModelList.Add(_ssc2SwitchCountChart!);
        }

        // At most one of the distance, distance 2 and velocity charts is created, in that
        // priority. An SSC 1 or SSC 2 chart created above without SSC 4 forces the distance chart,
        // because of DistanceOrDistance1ChartShouldBeActive.
        if (DistanceOrDistance1ChartShouldBeActive)
        {
            InitializeDistanceOrDistance1Chart();
            chartAreaViewModelList.Add(_distanceOrDistance1Chart!);
        }
        else if (Distance2ChartShouldBeActive)
        {
            InitializeDistance2Chart();
            chartAreaViewModelList.Add(_distance2Chart!);
        }
        else if (VelocityChartShouldBeActive)
        {
            InitializeVelocityChart();
            chartAreaViewModelList.Add(_velocityChart!);
        }

        // Amplitude charts are independent of the chain above, so several charts can coexist.
        if (AmplitudeOrAmplitude1ChartShouldBeActive)
        {
            InitializeAmplitudeOrAmplitude1Chart();
            chartAreaViewModelList.Add(_amplitudeOrAmplitude1Chart!);
        }

        if (Amplitude2ChartShouldBeActive)
        {
            InitializeAmplitude2Chart();
            chartAreaViewModelList.Add(_amplitude2Chart!);
        }

        // Example: MDC source SSC 1 without SSC 4 yields the SSC 1 chart plus the distance chart,
        // so the pair is bound. XOR with XAxisMaxRange clears that flag from All, so every other
        // time control is shared. With one chart, or three or more, nothing is bound.
        if (chartAreaViewModelList.Count == 2)
        {
            ChartUtils.BindFunctionOfTimeControlsReciprocal(chartAreaViewModelList[0] as IHaveTimeControls, chartAreaViewModelList[1] as IHaveTimeControls
                , TimeControls.All ^ TimeControls.XAxisMaxRange);
        }
    }

    /// <summary>
    /// Only the first existing chart in this else-if chain gets a line graph. For example, if a
    /// distance chart exists, an amplitude chart created alongside it receives no graph here.
    /// </summary>
    protected override void AddValueOverTimeGraphsToCharts()
    {
        MeasurementValueSignal measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();

        if (DistanceOrDistance1ChartIsActive)
        {
            SetLineGraphToDistanceChart();
        }
        else if (Distance2ChartIsActive)
        {
            SetLineGraphToDistance2Chart();
        }
        else if (VelocityChartIsActive)
        {
            SetLineGraphToVelocityChart();
        }
        else if (AmplitudeOrAmplitude1ChartIsActive)
        {
            SetLineGraphToAmplitudeChart(_amplitudeOrAmplitude1Chart!);
        }
        else if (Amplitude2ChartIsActive)
        {
            SetLineGraphToAmplitudeChart(_amplitude2Chart!);
        }

        // The data source routes the measurement signal to the SSC 1 state and the switch count
        // parameter to every other assigned MDC state.
        if (Ssc1SwitchCountChartIsActive)
        {
            Ssc1SwitchCountParameter ssc1CountParameter = DeviceModel.GetParameter<Ssc1SwitchCountParameter>();
            IEnumerable<Enum> remainingMdcStates =
                _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc1);

            SetSscXBarLineGraphToCountChart(_ssc1SwitchCountChart!, ssc1CountParameter, remainingMdcStates,
                MdcSourceParameter.States.Ssc1, "SSC 1", measurementValueSignal);
        }
        else if (Ssc2SwitchCountChartIsActive)
        {
            Ssc2SwitchCountParameter ssc2CountParameter = DeviceModel.GetParameter<Ssc2SwitchCountParameter>();
            IEnumerable<Enum> remainingMdcStates =
                _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc2);

            SetSscXBarLineGraphToCountChart(_ssc2SwitchCountChart!, ssc2CountParameter, remainingMdcStates,
                MdcSourceParameter.States.Ssc2, "SSC 2", measurementValueSignal);
        }

        // SSC 4 gets its own graph independently of SSC 1 or SSC 2.
        if (Ssc4SwitchCountChartIsActive)
        {
            Ssc4SwitchCountParameter ssc4CountParameter = DeviceModel.GetParameter<Ssc4SwitchCountParameter>();
            IEnumerable<Enum> remainingMdcStates =
                _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc4);

            SetSscXBarLineGraphToCountChart(_ssc4SwitchCountChart!, ssc4CountParameter, remainingMdcStates,
                MdcSourceParameter.States.Ssc4, "SSC 4", measurementValueSignal);
        }
    }

    /// <summary>
    /// Set-point sliders go on the chart that shows the SSC's input: the distance chart for a
    /// stand-alone SSC 1 or SSC 2, or the SSC 1 or SSC 2 counter chart when SSC 4 exists.
    /// </summary>
    protected override void AddChartSlidersToCharts()
    {
        ILongParameter setPoint1Parameter;
        ILongParameter setPoint2Parameter;
        ILongParameter hysteresisModeParameter;
        ILongParameter polarityParameter;

        // _distanceOrDistance1Chart is non-null here. An SSC 1 chart without an SSC 4 chart made
        // DistanceOrDistance1ChartShouldBeActive true during initialization.
        if (Ssc1SwitchCountChartIsActive && !Ssc4SwitchCountChartIsActive)
        {
            setPoint1Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
            setPoint2Parameter = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>();
            hysteresisModeParameter = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();
            polarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>();

            _distanceOrDistance1Chart!.SetChartSliderToChart(setPoint1Parameter, setPoint2Parameter, hysteresisModeParameter, polarityParameter, horizontal: false);
        }
        else if (Ssc2SwitchCountChartIsActive && !Ssc4SwitchCountChartIsActive)
        {
            setPoint1Parameter = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();
            setPoint2Parameter = DeviceModel.GetParameter<Ssc2SetPoint2Parameter>();
            hysteresisModeParameter = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();
            polarityParameter = DeviceModel.GetParameter<Ssc2PolarityParameter>();

            _distanceOrDistance1Chart!.SetChartSliderToChart(setPoint1Parameter, setPoint2Parameter, hysteresisModeParameter, polarityParameter, horizontal: false);
        }

        // SSC 4's set points are placed on whichever SSC 1 or SSC 2 counter chart exists.
        // InitializeDeviceDocComponents never creates both.
        if (Ssc4SwitchCountChartIsActive)
        {
            setPoint1Parameter = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
            setPoint2Parameter = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
            hysteresisModeParameter = DeviceModel.GetParameter<Ssc4SwitchModeParameter>();
            polarityParameter = DeviceModel.GetParameter<Ssc4PolarityParameter>();

            if (Ssc1SwitchCountChartIsActive)
            {
                _ssc1SwitchCountChart!.SetChartSliderToChart(setPoint1Parameter, setPoint2Parameter, hysteresisModeParameter, polarityParameter, horizontal: false);
            }

            if (Ssc2SwitchCountChartIsActive)
            {
                _ssc2SwitchCountChart!.SetChartSliderToChart(setPoint1Parameter, setPoint2Parameter, hysteresisModeParameter, polarityParameter, horizontal: false);
            }
        }
    }

    /// <summary>
    /// Clearing the fields after the base disposal makes every *IsActive false, which
    /// InitializeDeviceDocComponents relies on to rebuild from scratch.
    /// </summary>
    protected override void DisposeDeviceDocComponents()
    {
        base.DisposeDeviceDocComponents();
        _distanceOrDistance1Chart = null;
        _distance2Chart = null;
        _velocityChart = null;
        _amplitudeOrAmplitude1Chart = null;
        _amplitude2Chart = null;
        _ssc1SwitchCountChart = null;
        _ssc2SwitchCountChart = null;
        _ssc4SwitchCountChart = null;
    }

    /// <summary>
    /// Both parameters are refreshed from the device, if dynamic or out of sync, before any chart
    /// decision reads them.
    /// </summary>
    private void InitializeEssentialParameters()
    {
        _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
        _ssc4SourceSelectionParameter = DeviceModel.GetParameter<ISsc4SourceSelectionParameter>();
        _mdcSourceParameter.UpdateIfDynamicOrNotInSync();
        _ssc4SourceSelectionParameter.UpdateIfDynamicOrNotInSync();
    }

    /// <summary>
    /// True when some wanted chart is missing.
    /// </summary>
    private bool ChartIsActiveButNotInitialized() => (Ssc1SwitchCountChartShouldBeActive && !Ssc1SwitchCountChartIsActive)
                                                  || (Ssc2SwitchCountChartShouldBeActive && !Ssc2SwitchCountChartIsActive)
                                                  || (Ssc4SwitchCountChartShouldBeActive && !Ssc4SwitchCountChartIsActive)
                                                  || (DistanceOrDistance1ChartShouldBeActive && !DistanceOrDistance1ChartIsActive)
                                                  || (Distance2ChartShouldBeActive && !Distance2ChartIsActive)
                                                  || (VelocityChartShouldBeActive && !VelocityChartIsActive)
                                                  || (AmplitudeOrAmplitude1ChartShouldBeActive && !AmplitudeOrAmplitude1ChartIsActive)
                                                  || (Amplitude2ChartShouldBeActive && !Amplitude2ChartIsActive);

    /// <summary>
    /// True when some existing chart is no longer wanted. Together with the check above, this
    /// decides whether a rebuild is needed.
    /// </summary>
    private bool ChartIsNotActiveButInitialized() => (!Ssc1SwitchCountChartShouldBeActive && Ssc1SwitchCountChartIsActive)
                                                  || (!Ssc2SwitchCountChartShouldBeActive && Ssc2SwitchCountChartIsActive)
                                                  || (!Ssc4SwitchCountChartShouldBeActive && Ssc4SwitchCountChartIsActive)
                                                  || (!DistanceOrDistance1ChartShouldBeActive && DistanceOrDistance1ChartIsActive)
                                                  || (!Distance2ChartShouldBeActive && Distance2ChartIsActive)
                                                  || (!VelocityChartShouldBeActive && VelocityChartIsActive)
                                                  || (!AmplitudeOrAmplitude1ChartShouldBeActive && AmplitudeOrAmplitude1ChartIsActive)
                                                  || (!Amplitude2ChartShouldBeActive && Amplitude2ChartIsActive);

    /// <summary>
    /// The axis range comes from the device model. Example: with the double-peak addition and an
    /// SSC 2 chart already created, the title is "Reflector 1 over Time as Input of SSC 2".
    /// </summary>
    private void InitializeDistanceOrDistance1Chart()
    {
        double distanceMinValue = DeviceModel.DistanceMinRangeValue;
        double distanceMaxValue = DeviceModel.DistanceMaxRangeValue;
        ChartAxisConfig distanceChartAxisConfig = new("Distance", Unit.Millimeter, distanceMinValue, distanceMaxValue);
        string distanceChartTitle = DeviceModel.HasAddition<DoublePeakMDCAddition>() ? "Reflector 1 over Time" : "Distance over Time";

        if (Ssc1SwitchCountChartIsActive)
        {
            distanceChartTitle += " as Input of SSC 1";
        }
        else if (Ssc2SwitchCountChartIsActive)
        {
            distanceChartTitle += " as Input of SSC 2";
        }
        ChartTitle chartTitle = new(distanceChartTitle);
        _distanceOrDistance1Chart = AddDeviceDocComponent(chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, distanceChartAxisConfig, CreateChartSettingSelector(ChartKeys.Distance1)));
    }

    private void InitializeDistance2Chart()
    {
        double distanceMinValue = DeviceModel.DistanceMinRangeValue;
        double distanceMaxValue = DeviceModel.DistanceMaxRangeValue;
        ChartAxisConfig distanceChartAxisConfig = new("Distance", Unit.Millimeter, distanceMinValue, distanceMaxValue);
        ChartTitle chartTitle = new("Reflector 2 over Time");
        _distance2Chart = AddDeviceDocComponent(chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, distanceChartAxisConfig, CreateChartSettingSelector(ChartKeys.Distance2)));
    }

    /// <summary>
    /// Fixed axis from -11000 to 11000 mm/s, regardless of the device.
    /// </summary>
    private void InitializeVelocityChart()
    {
        ChartAxisConfig velocityChartAxisConfig = new("Velocity", Unit.MillimeterPerSecond, -11000, 11000);
        ChartTitle chartTitle = new("Velocity over Time");
        _velocityChart = AddDeviceDocComponent(chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, velocityChartAxisConfig, CreateChartSettingSelector(ChartKeys.Velocity)));
    }

    /// <summary>
    /// Fixed 0 to 70 dBm axis. With the double-peak addition the title is numbered.
    /// </summary>
    private void InitializeAmplitudeOrAmplitude1Chart()
    {
        ChartAxisConfig amplitudeChartAxisConfig = new("Amplitude", Unit.Dbm, 0, 70);
        string amplitudeChartTitle = DeviceModel.HasAddition<DoublePeakMDCAddition>() ? "Amplitude 1 over Time" : "Amplitude over Time";
        ChartTitle chartTitle = new(amplitudeChartTitle);
        _amplitudeOrAmplitude1Chart = AddDeviceDocComponent(chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, amplitudeChartAxisConfig, CreateChartSettingSelector(ChartKeys.Amplitude1)));
    }

    private void InitializeAmplitude2Chart()
    {
        ChartAxisConfig amplitudeChartAxisConfig = new("Amplitude", Unit.Dbm, 0, 70);
        ChartTitle chartTitle = new("Amplitude 2 over Time");
        _amplitude2Chart = AddDeviceDocComponent(chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, amplitudeChartAxisConfig, CreateChartSettingSelector(ChartKeys.Amplitude2)));
    }

    /// <summary>
    /// The title suffix works because InitializeDeviceDocComponents creates the SSC 4 chart before
    /// this one.
    /// </summary>
    private void InitializeSsc1SwitchCountChart()
    {
        string switchCountChartTitle = "SSC 1 Switch Counter over Time";

        if (Ssc4SwitchCountChartIsActive)
        {
            switchCountChartTitle += " as Input of SSC 4";
        }

        ChartTitle chartTitle = new(switchCountChartTitle);
        IChartSettingSelector chartSettingSelector = CreateChartSettingSelector(ChartKeys.Ssc1SwitchCount);

        _ssc1SwitchCountChart = AddDeviceDocComponent(chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle, 1, int.MaxValue, chartSettingSelector));
    }

    private void InitializeSsc2SwitchCountChart()
    {
        string switchCountChartTitle = "SSC 2 Switch Counter over Time";

        if (Ssc4SwitchCountChartIsActive)
        {
            switchCountChartTitle += " as Input of SSC 4";
        }

        ChartTitle chartTitle = new(switchCountChartTitle);
        IChartSettingSelector chartSettingSelector = CreateChartSettingSelector(ChartKeys.Ssc2SwitchCount);

        _ssc2SwitchCountChart = AddDeviceDocComponent(chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle, 1, int.MaxValue, chartSettingSelector));
    }

    private void InitializeSsc4SwitchCountChart()
    {
        const string switchCountChartTitle = "SSC 4 Switch Counter over Time";

        ChartTitle chartTitle = new(switchCountChartTitle);
        IChartSettingSelector chartSettingSelector = CreateChartSettingSelector(ChartKeys.Ssc4SwitchCount);

        _ssc4SwitchCountChart = AddDeviceDocComponent(chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle, 1, int.MaxValue, chartSettingSelector));
    }

    /// <summary>
    /// The order matters: graphs and sliders are attached to the charts that
    /// InitializeDeviceDocComponents has just created.
    /// </summary>
    private void UpdateActiveCharts()
    {
        // Sync initialization of active charts with potential worker threads (e.g. QueuingWorker for MeasurementValueSignal queries)
        // to prevent their SignalHandler from being removed on chart initialization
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
    /// With the double-peak addition, the measurement signal is tied to the Distance 1 state,
    /// otherwise to Distance. The target distance parameter covers all other assigned MDC states.
    /// </summary>
    private void SetLineGraphToDistanceChart()
    {
        _distanceOrDistance1Chart!.ClearGraphs();

        IMdcSourceParameter mdcParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
        INumericSignal measurementValueSignal = DeviceModel.GetSignal<IMeasurementValueSignal>();
        IDistanceParameter targetDistanceParameter = DeviceModel.GetParameter<IDistanceParameter>();

        NumericMdcDependentOverTimeDataSource distanceDataSource = new(mdcParameter);

        MdcSourceParameter.States graphFlag = DeviceModel.HasAddition<DoublePeakMDCAddition>()
                                                ? MdcSourceParameter.States.Distance1
                                                : MdcSourceParameter.States.Distance;

        IEnumerable<Enum> remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(graphFlag);

        distanceDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, graphFlag);
        distanceDataSource.AddMdcDependentDataSourceParameter(targetDistanceParameter, remainingMdcStates);

        _distanceOrDistance1Chart!.AddGraph("Distance", distanceDataSource, SignalColors.OverTimeValueColor);
    }

    /// <summary>
    /// Plots the raw measurement signal with no MDC-dependent switching.
    /// </summary>
    private void SetLineGraphToDistance2Chart()
    {
        _distance2Chart!.ClearGraphs();

        INumericSignal measurementValueSignal = DeviceModel.GetSignal<IMeasurementValueSignal>();

        NumericSignalOverTimeDataSource distanceDataSource = new(measurementValueSignal);

        _distance2Chart!.AddGraph("Distance", distanceDataSource, SignalColors.OverTimeValueColor);
    }

    private void SetLineGraphToVelocityChart()
    {
        _velocityChart!.ClearGraphs();

        INumericSignal measurementValueSignal = DeviceModel.GetSignal<IMeasurementValueSignal>();

        NumericSignalOverTimeDataSource velocityDataSource = new(measurementValueSignal);

        _velocityChart!.AddGraph("Velocity", velocityDataSource, SignalColors.OverTimeValueColor);
    }

    /// <summary>
    /// Shared by both amplitude charts and fills whichever chart is passed in.
    /// </summary>
    private void SetLineGraphToAmplitudeChart(ILineOverTimeChartAreaViewModel amplitudeChart)
    {
        amplitudeChart!.ClearGraphs();

        INumericSignal measurementValueSignal = DeviceModel.GetSignal<IMeasurementValueSignal>();

        NumericSignalOverTimeDataSource amplitudeDataSource = new(measurementValueSignal);

        amplitudeChart.AddGraph("Amplitude", amplitudeDataSource, SignalColors.OverTimeValueColor);
    }

    /// <summary>
    /// Generic for SSC 1, 2 and 4: the signal is tied to requiredState and the count parameter to
    /// remainingMdcStates. Bar charts take a single graph via SetGraph, after ClearGraphs.
    /// </summary>
    private void SetSscXBarLineGraphToCountChart(IBarOverTimeChartAreaViewModel barOverTimeChartAreaVm, INumericParameter sscXCountParameter
        , IEnumerable<Enum> remainingMdcStates, Enum requiredState, string graphTitle, INumericSignal measurementValueSignal)
    {
        barOverTimeChartAreaVm.ClearGraphs();

        NumericMdcDependentOverTimeDataSource switchCounterDataSource = new(_mdcSourceParameter);

        switchCounterDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, requiredState);
        switchCounterDataSource.AddMdcDependentDataSourceParameter(sscXCountParameter, remainingMdcStates);

        barOverTimeChartAreaVm.SetGraph(graphTitle, switchCounterDataSource, SignalColors.StationaryValueColor);
    }

    /// <summary>
    /// Both parameter handlers route to the same mismatch check.
    /// </summary>
    private void Ssc4SourceSelectionParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        UpdateActiveChartsIfNecessary();
    }

    private void MdcSourceParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        UpdateActiveChartsIfNecessary();
    }

    /// <summary>
    /// Calls base.ActivateContent rather than this class's override, so the handler subscriptions
    /// are left as they are while the base activation runs again after the rebuild.
    /// </summary>
    private void UpdateActiveChartsIfNecessary()
    {
        if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
        {
            UpdateActiveCharts();
            base.ActivateContent();
        }
    }
}

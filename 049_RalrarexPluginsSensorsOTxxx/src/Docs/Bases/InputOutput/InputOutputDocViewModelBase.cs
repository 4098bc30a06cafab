/*
 * Builds and maintains the charts shown for one digital output and the optional analog output of
 * an OTxxx device document. Which charts exist depends on the device's digital output source, its
 * SSC 4 source selection and whether it has the analog output addition.
 * InitializeDeviceDocComponents creates the chart view models, AddValueOverTimeGraphsToCharts
 * fills them with signal or parameter data sources, and AddChartSlidersToCharts attaches set point
 * and threshold sliders. Each chart has a "should be active" check computed from device parameters
 * and an "is active" check that only tests whether its chart fields are non-null. When a source
 * parameter raises ValueChanged and the two checks disagree, UpdateActiveCharts rebuilds the whole
 * chart set under a lock.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.OTxxx.DeviceModelAdditions;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Uncertainty;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;

/// <summary>
/// Subclasses choose which digital output is shown: a subclass of InputOutput1DocViewModelBase
/// reads the output 1 source parameter and any other reads output 2, and subclasses may set
/// IsMonitoringDoc.
/// </summary>
public abstract class InputOutputDocViewModelBase : DeviceDocBaseViewModel<OTxxxDeviceModelBase>
{
    private readonly IChartAreaFactory _chartAreaFactory;
    /// <summary>
    /// Serializes UpdateActiveCharts so that two rebuilds of the chart fields cannot interleave.
    /// </summary>
    private readonly object _chartInstancesLock = new();
    private IBinaryLineOverTimeChartAreaViewModel? _alarmBinaryChart;
    private IStationaryChartAreaViewModel? _analogOutputChart;
    /// <summary>
    /// Cached source parameter of the shown digital output; every DigOutIsActive check reads it
    /// without a null check, so InitializeEssentialParameters must run before those checks.
    /// </summary>
    private IDigitalOutputSourceParameter? _digitalOutputSourceParameter;
    private ILineOverTimeChartAreaViewModel? _distanceChart;
    /// <summary>
    /// Set only when the device has an MDC source parameter; when null, the distance and quality
    /// graphs use plain data sources and the switch count graphs are not set.
    /// </summary>
    private IMdcSourceParameter? _mdcSourceParameter;
    private IBinaryLineOverTimeChartAreaViewModel? _qualityBinaryChart;
    private ILineOverTimeChartAreaViewModel? _qualityValueChart;
    private IBinaryLineOverTimeChartAreaViewModel? _ssc1BinaryChart;
    private IBarOverTimeChartAreaViewModel? _ssc1SwitchCountChart;
    private IBinaryLineOverTimeChartAreaViewModel? _ssc2BinaryChart;
    private IBarOverTimeChartAreaViewModel? _ssc2SwitchCountChart;
    private IBinaryLineOverTimeChartAreaViewModel? _ssc4BinaryChart;
    /// <summary>
    /// Null when the device has no SSC 4 source selection parameter, which makes both switch count
    /// charts inactive whatever the digital output source is.
    /// </summary>
    private ISsc4SourceSelectionParameter? _ssc4SourceSelectionParameter;
    /// <summary>
    /// Set by subclasses; when true, the analog output range sliders are created read-only.
    /// </summary>
    protected bool IsMonitoringDoc;

    protected InputOutputDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
    }

    /// <summary>
    /// Decided by runtime type, so any class derived from InputOutput1DocViewModelBase counts as
    /// the digital output 1 document.
    /// </summary>
    private bool IsDigitalOutput1Doc => this is InputOutput1DocViewModelBase;

    private bool AnalogOutputChartShouldBeActive => DeviceModel.HasAddition<AnalogOutputAddition>();

    private bool QualityChartsShouldBeActive => QualityDigOutIsActive;

    private bool AlarmChartShouldBeActive => AlarmDigOutIsActive;

    private bool DistanceAndSsc1BinaryChartsShouldBeActive => Ssc1DigOutIsActive;

    private bool DistanceAndSsc2BinaryChartsShouldBeActive => Ssc2DigOutIsActive;

    /// <summary>
    /// A switch count chart needs SSC 4 on the digital output and an SSC 4 source selection that
    /// uses the matching switch counter. SSC 1 and SSC 2 are checked independently here, but
    /// InitializeDeviceDocComponents builds at most one of them and prefers SSC 1.
    /// </summary>
    private bool Ssc1SwitchCountChartShouldBeActive => Ssc4DigOutIsActive && _ssc4SourceSelectionParameter is not null &&
                                                       _ssc4SourceSelectionParameter.IsSsc1SwitchCounterActive();

    private bool Ssc2SwitchCountChartShouldBeActive => Ssc4DigOutIsActive && _ssc4SourceSelectionParameter is not null &&
                                                       _ssc4SourceSelectionParameter.IsSsc2SwitchCounterActive();

    private bool Ssc4BinaryChartShouldBeActive => Ssc4DigOutIsActive;

    /// <summary>
    /// These checks only test the chart fields for null, so DisposeDeviceDocComponents must null
    /// the fields for the mismatch checks to notice that a chart was removed.
    /// </summary>
    private bool AnalogOutputChartIsActive => _analogOutputChart is not null;

    private bool QualityChartsAreActive => _qualityBinaryChart is not null && _qualityValueChart is not null;

    private bool AlarmChartIsActive => _alarmBinaryChart is not null;

    private bool DistanceChartIsActive => _distanceChart is not null;

    private bool DistanceAndSsc1BinaryChartsAreActive => DistanceChartIsActive && _ssc1BinaryChart is not null;

    private bool DistanceAndSsc2BinaryChartsAreActive => DistanceChartIsActive && _ssc2BinaryChart is not null;

    private bool Ssc1SwitchCountChartIsActive => _ssc1SwitchCountChart is not null;

    private bool Ssc2SwitchCountChartIsActive => _ssc2SwitchCountChart is not null;

    private bool Ssc4BinaryChartIsActive => _ssc4BinaryChart is not null;
    /// <summary>
    /// Each of these asks the cached digital output source parameter which function is currently
    /// routed to the output.
    /// </summary>
    private bool Ssc1DigOutIsActive => _digitalOutputSourceParameter.IsSsc1Active();
    private bool Ssc2DigOutIsActive => _digitalOutputSourceParameter.IsSsc2Active();
    private bool Ssc4DigOutIsActive => _digitalOutputSourceParameter.IsSsc4Active();
    private bool QualityDigOutIsActive => _digitalOutputSourceParameter.IsQualityActive();
    private bool AlarmDigOutIsActive => _digitalOutputSourceParameter.IsAlarmActive();

    public override int SortingIndex => 2;

    /// <summary>
    /// Rebuilds the charts first if the configuration no longer matches the existing charts, then
    /// subscribes to both source parameters. Removing each handler before adding it stops repeated
    /// activations from registering the handler twice.
    /// </summary>
    protected override void ActivateContent()
    {
        if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
        {
            UpdateActiveCharts();
        }

        if (_ssc4SourceSelectionParameter is not null)
        {
            _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
            _ssc4SourceSelectionParameter.ValueChanged += Ssc4SourceSelectionParameter_ValueChanged;
        }

        _digitalOutputSourceParameter.ValueChanged -= DigitalOutputSourceParameter_ValueChanged;
        _digitalOutputSourceParameter.ValueChanged += DigitalOutputSourceParameter_ValueChanged;

        base.ActivateContent();
    }

    private void DigitalOutputSourceParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
    {
        UpdateActiveChartsIfNecessary();
    }

    private void Ssc4SourceSelectionParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
    {
        UpdateActiveChartsIfNecessary();
    }

    /// <summary>
    /// Called from both ValueChanged handlers. If a source change leaves the required charts the
    /// same, nothing is rebuilt. After a rebuild it calls base.ActivateContent rather than this
    /// class's override, so the new charts are activated without running the subscription code
    /// again.
    /// </summary>
    private void UpdateActiveChartsIfNecessary()
    {
        if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
        {
            UpdateActiveCharts();

            base.ActivateContent();
        }
    }

    /// <summary>
    /// Base content is deactivated before the handlers are removed; the null checks let this run
    /// even if the parameters were never loaded.
    /// </summary>
    protected override void DeactivateContent()
    {
        base.DeactivateContent();
        if (_ssc4SourceSelectionParameter is not null)
        {
            _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
        }

        if (_digitalOutputSourceParameter is not null)
        {
            _digitalOutputSourceParameter.ValueChanged -= DigitalOutputSourceParameter_ValueChanged;
        }
    }

    /// <summary>
    /// Loads the source parameters first because every "should be active" check reads them. The SSC
    /// 1 branch takes precedence over SSC 2. The SSC 4 binary chart is created before the switch
    /// count branch, which binds its time controls to that chart. That chart exists by then,
    /// because a switch count chart requires SSC 4 on the digital output, and SSC 4 on the output
    /// is also the condition for the SSC 4 binary chart.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
        InitializeEssentialParameters();

        if (AnalogOutputChartShouldBeActive)
        {
            InitializeAnalogOutputChart();
        }

        if (DistanceAndSsc1BinaryChartsShouldBeActive)
        {
            InitializeSsc1BinaryChart();
            InitializeDistanceChart();
            // Binding both ways makes time control changes in either chart apply to the other.
            BindFunctionOfTimeControlsReciprocal(_distanceChart!, _ssc1BinaryChart!);
        }
        else if (DistanceAndSsc2BinaryChartsShouldBeActive)
        {
            InitializeSsc2BinaryChart();
            InitializeDistanceChart();
            BindFunctionOfTimeControlsReciprocal(_distanceChart!, _ssc2BinaryChart!);
        }

        if (Ssc4BinaryChartShouldBeActive)
        {
            InitializeSsc4BinaryChart();
        }

        if (Ssc1SwitchCountChartShouldBeActive)
        {
            InitializeSsc1SwitchCountChart();
            // The distance chart is created here too: the switch count branch of
            // AddValueOverTimeGraphsToCharts fills it, and AddChartSlidersToCharts places the SSC
            // 1 or SSC 2 set points on it.
            InitializeDistanceChart();
            BindFunctionOfTimeControlsReciprocal(_ssc1SwitchCountChart!, _ssc4BinaryChart!);
        }
        else if (Ssc2SwitchCountChartShouldBeActive)
        {
            InitializeSsc2SwitchCountChart();
            InitializeDistanceChart();
            BindFunctionOfTimeControlsReciprocal(_ssc2SwitchCountChart!, _ssc4BinaryChart!);
        }

        if (QualityChartsShouldBeActive)
        {
            InitializeQualityBitBinaryChart();
            InitializeQualityValueChart();
        }

        if (AlarmChartShouldBeActive)
        {
            InitializeAlarmBitBinaryChart();
        }
    }

    /// <summary>
    /// Reads only the "is active" checks, so it fills exactly the charts that the last
    /// initialization created.
    /// </summary>
    protected override void AddValueOverTimeGraphsToCharts()
    {
        if (DistanceAndSsc1BinaryChartsAreActive)
        {
            SetDistanceLineGraphToDistanceChart();
            var signal = DeviceModel.GetSignal<Ssc1StateSignal>();
            SetSscXBinaryLineGraphToBinaryChart(_ssc1BinaryChart!, "SSC 1", signal);
        }
        else if (DistanceAndSsc2BinaryChartsAreActive)
        {
            SetDistanceLineGraphToDistanceChart();
            var signal = DeviceModel.GetSignal<Ssc2StateSignal>();
            SetSscXBinaryLineGraphToBinaryChart(_ssc2BinaryChart!, "SSC 2", signal);
        }

        if (Ssc4BinaryChartIsActive)
        {
            var signal = DeviceModel.GetSignal<Ssc4StateSignal>();
            SetSscXBinaryLineGraphToBinaryChart(_ssc4BinaryChart!, "SSC 4", signal);
        }

        if (Ssc1SwitchCountChartIsActive)
        {
            // The MDC-dependent data source gets the measurement signal paired with the Distance
            // state, and the SSC 1 count parameter paired with every other assigned state; the SSC
            // 2 branch uses TempObj instead.
            var remainingMdcStates = _mdcSourceParameter!.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Distance);
            var sscXCountParameter = DeviceModel.GetParameter<Ssc1SwitchCountParameter>();
            SetSscXBarLineGraphToCountChart(_ssc1SwitchCountChart!, sscXCountParameter, remainingMdcStates, MdcSourceParameter.States.Distance, "SSC 1");

            SetDistanceLineGraphToDistanceChart();
        }
        else if (Ssc2SwitchCountChartIsActive)
        {
            var remainingMdcStates = _mdcSourceParameter!.GetAssignedStateFlagsExcept(MdcSourceParameter.States.TempObj);
            var sscXCountParameter = DeviceModel.GetParameter<Ssc2SwitchCountParameter>();
            SetSscXBarLineGraphToCountChart(_ssc2SwitchCountChart!, sscXCountParameter, remainingMdcStates, MdcSourceParameter.States.TempObj, "SSC 2");

            SetDistanceLineGraphToDistanceChart();
        }

        if (QualityChartsAreActive)
        {
            // The title uses the uncertainty wording when the device has an uncertainty value
            // parameter; both wordings use the same quality bit state signal.
            string qualityBitOrUncertaintyFlagTitle = DeviceModel.HasParameter<IUncertaintyValueLongParameter>()
                ? "Uncertainty Flag"
                : "Quality Bit";
            var qualityBitOrUncertaintyFlagSignal = DeviceModel.GetSignal<QualityBitStateSignal>();
            SetSscXBinaryLineGraphToBinaryChart(_qualityBinaryChart!, qualityBitOrUncertaintyFlagTitle, qualityBitOrUncertaintyFlagSignal);

            SetQualityValueLineGraphToQualityValueChart();
        }

        if (AlarmChartIsActive)
        {
            var signal = DeviceModel.GetSignal<AlarmStateSignal>();
            SetSscXBinaryLineGraphToBinaryChart(_alarmBinaryChart!, "Alarm", signal);
        }
    }

    /// <summary>
    /// Set point sliders go on the distance chart for whichever of SSC 1 or SSC 2 feeds it, with
    /// SSC 1 first. The SSC 4 set points go on the switch count chart, because SSC 4 takes that
    /// count as its input.
    /// </summary>
    protected override void AddChartSlidersToCharts()
    {
        if (DistanceChartIsActive)
        {
            if (Ssc1DigOutIsActive || Ssc1SwitchCountChartShouldBeActive)
            {
                var ssc1SetPoint1 = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
                // Set point 2 is optional for SSC 1 and SSC 2 and is passed as null when absent,
                // whereas SSC 4 below always fetches both set points.
                var ssc1SetPoint2 = DeviceModel.HasParameter<Ssc1SetPoint2Parameter>()
                    ? DeviceModel.GetParameter<Ssc1SetPoint2Parameter>()
                    : null;
                var ssc1SwitchMode = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();
                var ssc1Polarity = DeviceModel.GetParameter<Ssc1PolarityParameter>();
                _distanceChart.SetChartSliderToChart(ssc1SetPoint1, ssc1SetPoint2, ssc1SwitchMode, ssc1Polarity);
            }
            else
            {
                if (Ssc2DigOutIsActive || Ssc2SwitchCountChartShouldBeActive)
                {
                    var ssc2SetPoint1 = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();
                    var ssc2SetPoint2 = DeviceModel.HasParameter<Ssc2SetPoint2Parameter>()
                        ? DeviceModel.GetParameter<Ssc2SetPoint2Parameter>()
                        : null;
                    var ssc2SwitchMode = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();
                    var ssc2Polarity = DeviceModel.GetParameter<Ssc2PolarityParameter>();
                    _distanceChart.SetChartSliderToChart(ssc2SetPoint1, ssc2SetPoint2, ssc2SwitchMode, ssc2Polarity);
                }
            }
        }

        // SSC 4 sliders are placed only when SSC 4 is on the digital output. Initialization
        // creates at most one switch count chart, so at most one of the two branches below
        // applies.
        if (Ssc4DigOutIsActive)
        {
            var ssc4SetPoint1 = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
            var ssc4SetPoint2 = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
            var ssc4SwitchMode = DeviceModel.GetParameter<Ssc4SwitchModeParameter>();
            var ssc4Polarity = DeviceModel.GetParameter<Ssc4PolarityParameter>();

            if (Ssc1SwitchCountChartIsActive)
            {
                _ssc1SwitchCountChart.SetChartSliderToChart(ssc4SetPoint1, ssc4SetPoint2, ssc4SwitchMode, ssc4Polarity);
            }

            if (Ssc2SwitchCountChartIsActive)
            {
                _ssc2SwitchCountChart.SetChartSliderToChart(ssc4SetPoint1, ssc4SetPoint2, ssc4SwitchMode, ssc4Polarity);
            }
        }

        if (QualityChartsAreActive)
        {
            // Uses the quality bit threshold when present and otherwise the uncertainty bit
            // threshold; the slider is vertical, read-only and fills the background below it.
            ILongParameter qualityOrUncertaintyThreshold = DeviceModel.HasParameter<QualityBitThresholdLongParameter>()
                ? DeviceModel.GetParameter<QualityBitThresholdLongParameter>()
                : DeviceModel.GetParameter<UncertaintyBitThresholdLongParameter>();
            var qualityOrUncertaintyChartSlider = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                Parameter = qualityOrUncertaintyThreshold,
                IsReadOnly = true,
                IsBackgroundLowerFilled = true
            };
            _qualityValueChart?.AddSlider(qualityOrUncertaintyChartSlider);
        }

        if (AnalogOutputChartIsActive)
        {
            SetChartSliderToAnalogOutputChart();
        }
    }

    /// <summary>
    /// Calls the base disposal first, then nulls every chart field so that each "is active" check
    /// reads false and the next initialization starts from an empty chart set.
    /// </summary>
    protected override void DisposeDeviceDocComponents()
    {
        base.DisposeDeviceDocComponents();
        _distanceChart = null;
        _ssc1SwitchCountChart = null;
        _ssc2SwitchCountChart = null;
        _ssc1BinaryChart = null;
        _ssc2BinaryChart = null;
        _ssc4BinaryChart = null;
        _qualityBinaryChart = null;
        _qualityValueChart = null;
        _alarmBinaryChart = null;
        _analogOutputChart = null;
    }

    /// <summary>
    /// The horizontal slider pair is bound to the minimum and maximum process value parameters, on
    /// the distance axis. The vertical pair is bound to the minimum and maximum output value
    /// parameters, on the output axis. Both pairs stay inside the chart range and are read-only in
    /// a monitoring document.
    /// </summary>
    private void SetChartSliderToAnalogOutputChart()
    {
        _analogOutputChart?.AddRangeSlider(new ChartRangeSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            KeepSliderInChartRange = true,
            ParameterLowerSlider = DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>(),
            ParameterUpperSlider = DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>(),
            IsReadOnly = IsMonitoringDoc
        });
        _analogOutputChart?.AddRangeSlider(new ChartRangeSliderConfig
        {
            Orientation = SliderOrientation.Vertical,
            KeepSliderInChartRange = true,
            ParameterLowerSlider = DeviceModel.GetParameter<AnalogOutputMinValueLongParameter>(),
            ParameterUpperSlider = DeviceModel.GetParameter<AnalogOutputMaxValueLongParameter>(),
            IsReadOnly = IsMonitoringDoc
        });
    }

    /// <summary>
    /// Loads and refreshes the parameters that decide which charts are built. The MDC source and
    /// SSC 4 source selection are optional and stay null when missing. The digital output source
    /// parameter is always fetched, for output 1 or output 2 according to the document type.
    /// </summary>
    private void InitializeEssentialParameters()
    {
        if (DeviceModel.HasParameter<IMdcSourceParameter>())
        {
            _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
            _mdcSourceParameter.UpdateIfDynamicOrNotInSync();
        }

        if (DeviceModel.HasParameter<ISsc4SourceSelectionParameter>())
        {
            _ssc4SourceSelectionParameter = DeviceModel.GetParameter<ISsc4SourceSelectionParameter>();
            _ssc4SourceSelectionParameter.UpdateIfDynamicOrNotInSync();
        }

        _digitalOutputSourceParameter = IsDigitalOutput1Doc
            ? DeviceModel.GetParameter<IDigitalOutput1SourceParameter>()
            : DeviceModel.GetParameter<IDigitalOutput2SourceParameter>();
        _digitalOutputSourceParameter.UpdateIfDynamicOrNotInSync();
    }

    /// <summary>
    /// True when at least one chart the current configuration requires has not been created.
    /// Together with ChartIsNotActiveButInitialized, it catches any difference between the required
    /// and the existing charts. Example: if the digital output source changes from SSC 1 to Alarm,
    /// the alarm chart should be active but its field is null, so this returns true and the charts
    /// are rebuilt.
    /// </summary>
    private bool ChartIsActiveButNotInitialized()
    {
        return
            DistanceAndSsc1BinaryChartsShouldBeActive && !DistanceAndSsc1BinaryChartsAreActive
            || DistanceAndSsc2BinaryChartsShouldBeActive && !DistanceAndSsc2BinaryChartsAreActive
            || Ssc4BinaryChartShouldBeActive && !Ssc4BinaryChartIsActive
            || Ssc1SwitchCountChartShouldBeActive && !Ssc1SwitchCountChartIsActive
            || Ssc2SwitchCountChartShouldBeActive && !Ssc2SwitchCountChartIsActive
            || QualityChartsShouldBeActive && !QualityChartsAreActive
            || AlarmChartShouldBeActive && !AlarmChartIsActive
            || AnalogOutputChartShouldBeActive && !AnalogOutputChartIsActive;
    }

    /// <summary>
    /// The mirror check for charts that exist but are no longer required, such as the SSC 1 binary
    /// and distance charts after SSC 1 is taken off the output.
    /// </summary>
    private bool ChartIsNotActiveButInitialized()
    {
        return
            !DistanceAndSsc1BinaryChartsShouldBeActive && DistanceAndSsc1BinaryChartsAreActive
            || !DistanceAndSsc2BinaryChartsShouldBeActive && DistanceAndSsc2BinaryChartsAreActive
            || !Ssc4BinaryChartShouldBeActive && Ssc4BinaryChartIsActive
            || !Ssc2SwitchCountChartShouldBeActive && Ssc2SwitchCountChartIsActive
            || !Ssc1SwitchCountChartShouldBeActive && Ssc1SwitchCountChartIsActive
            || !QualityChartsShouldBeActive && QualityChartsAreActive
            || !AlarmChartShouldBeActive && AlarmChartIsActive
            || !AnalogOutputChartShouldBeActive && AnalogOutputChartIsActive;
    }

    /// <summary>
    /// Builds a stationary two-point chart. Its x range is the device's distance range and its y
    /// range comes from the limiters of the output minimum and maximum parameters. The four
    /// parameters define the two points, and the same parameters later drive the sliders added by
    /// SetChartSliderToAnalogOutputChart.
    /// </summary>
    private void InitializeAnalogOutputChart()
    {
        var outputMin = DeviceModel.GetParameter<AnalogOutputMinValueLongParameter>();
        var outputMax = DeviceModel.GetParameter<AnalogOutputMaxValueLongParameter>();
        var distanceRange = DeviceModel.GetDistanceRange();
        var minX = distanceRange.min;
        var maxX = distanceRange.max;

        var parameters = new TwoPointParameterSet(
            DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>(),
            DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>(),
            outputMin,
            outputMax)
        {
            YFactor = .1,
            XFactor = AnalogOutputAddition.OutputScaleXFactor,
            MinX = minX,
            MaxX = maxX,
            MinY = outputMin.Limiter.Min,
            MaxY = outputMax.Limiter.Max
        };
        var dataSource = new TwoPointStationaryDataSource(parameters);

        var xAxis = new ChartAxisConfig("Distance", Unit.Millimeter, parameters.MinX, parameters.MaxX);
        var yAxis = new ChartAxisConfig("Output", Unit.Percentage, parameters.MinY, parameters.MaxY);
        var analogOutputTitle = new ChartTitle("Analog Output Configuration");

        // The factory result goes through AddDeviceDocComponent and the returned value is stored
        // in the field; CreateChartSettingSelector ties the chart to its ChartKeys entry.
        _analogOutputChart = AddDeviceDocComponent(_chartAreaFactory.CreateStationaryChartAreaViewModel(analogOutputTitle, xAxis, yAxis,
            CreateChartSettingSelector(ChartKeys.AnalogOutputConfiguration)));

        _analogOutputChart.AddLineGraph("", dataSource, SignalColors.StationaryValueColor);

        _analogOutputChart.IsToolbarVisible = false;
    }

    /// <summary>
    /// The title names SSC 1 or SSC 2 as the consumer of the distance, with the same precedence as
    /// AddChartSlidersToCharts; if neither applies, it stays "Distance over Time".
    /// </summary>
    private void InitializeDistanceChart()
    {
        var distanceRange = DeviceModel.GetDistanceRange();
        var minX = distanceRange.min;
        var maxX = distanceRange.max;
        var xAxis = new ChartAxisConfig("Distance", Unit.Millimeter, minX, maxX);
        var distOverTimeTitle = "Distance over Time";
        if (Ssc1DigOutIsActive || Ssc1SwitchCountChartShouldBeActive)
        {
            distOverTimeTitle += " as Input of SSC 1";
        }
        else if (Ssc2DigOutIsActive || Ssc2SwitchCountChartShouldBeActive)
        {
            distOverTimeTitle += " as Input of SSC 2";
        }
        var distanceChartTitle = new ChartTitle(distOverTimeTitle);
        _distanceChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(distanceChartTitle, xAxis,
            CreateChartSettingSelector(ChartKeys.Distance)));
    }

    /// <summary>
    /// Uses the quality value parameter for the axis when present and otherwise the uncertainty
    /// value parameter, but picks the title by whether an uncertainty value parameter exists.
    /// </summary>
    private void InitializeQualityValueChart()
    {
        ILongParameter qualityOrUncertaintyParameter = DeviceModel.HasParameter<IQualityValueLongParameter>()
            ? DeviceModel.GetParameter<IQualityValueLongParameter>()
            : DeviceModel.GetParameter<IUncertaintyValueLongParameter>();
        var measurementChartTitle = DeviceModel.HasParameter<IUncertaintyValueLongParameter>()
            ? "Uncertainty Value over Time as Input of Uncertainty Flag"
            : "Quality Value over Time as Input of Quality Bit";

        var xAxis = new ChartAxisConfig(qualityOrUncertaintyParameter);
        var chartTitle = new ChartTitle(measurementChartTitle);
        _qualityValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, xAxis,
            CreateChartSettingSelector(ChartKeys.QualityValue)));
    }

    /// <summary>
    /// The SSC 1 and SSC 2 count charts are bar charts made with the same fixed arguments 1 and
    /// 32000; they differ only in title and settings key.
    /// </summary>
    private void InitializeSsc1SwitchCountChart()
    {
        var chartTitle = new ChartTitle("SSC 1 Switch Counter over Time as Input of SSC 4");

        _ssc1SwitchCountChart = AddDeviceDocComponent(_chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle, 1, 32000, CreateChartSettingSelector(ChartKeys.Ssc1SwitchCount)));
    }

    private void InitializeSsc2SwitchCountChart()
    {
        var chartTitle = new ChartTitle("SSC 2 Switch Counter over Time as Input of SSC 4");

        _ssc2SwitchCountChart = AddDeviceDocComponent(_chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle, 1, 32000, CreateChartSettingSelector(ChartKeys.Ssc2SwitchCount)));
    }

    private void InitializeSsc1BinaryChart()
    {
        var chartTitle = CreateTitleForSscXBinaryChart(1);

        _ssc1BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitle,
            chartSettingSelector: CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
    }

    private void InitializeSsc2BinaryChart()
    {
        var chartTitle = CreateTitleForSscXBinaryChart(2);

        _ssc2BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitle,
            chartSettingSelector: CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
    }

    private void InitializeSsc4BinaryChart()
    {
        var chartTitle = CreateTitleForSscXBinaryChart(4);

        _ssc4BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitle,
            chartSettingSelector: CreateChartSettingSelector(ChartKeys.Ssc4Binary)));
    }

    /// <summary>
    /// The wording depends on whether a quality value parameter exists, whereas
    /// AddValueOverTimeGraphsToCharts picks its graph title by whether an uncertainty value
    /// parameter exists.
    /// </summary>
    private void InitializeQualityBitBinaryChart()
    {
        string title = DeviceModel.HasParameter<IQualityValueLongParameter>()
            ? "Quality Bit as Digital Output"
            : "Uncertainty Flag as Digital Output";

        _qualityBinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle(title),
            chartSettingSelector: CreateChartSettingSelector(ChartKeys.QualityBit)));
    }

    private void InitializeAlarmBitBinaryChart()
    {
        _alarmBinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("Alarm Bit as Digital Output"),
            chartSettingSelector: CreateChartSettingSelector(ChartKeys.AlarmBit)));
    }

    /// <summary>
    /// Adds the output number only when the device has a second digital output. Example: SSC 4 in
    /// the output 2 document of such a device gives "SSC 4 State over Time as Digital Output 2"; on
    /// a single-output device the number is left empty.
    /// </summary>
    private ChartTitle CreateTitleForSscXBinaryChart(int sscNumber)
    {
        string digOutNumber = string.Empty;
        if (DeviceModel.HasDigitalOutput2())
        {
            digOutNumber = IsDigitalOutput1Doc ? "1" : "2";
        }

        return new ChartTitle($"SSC {sscNumber} State over Time as Digital Output {digOutNumber}");
    }

    /// <summary>
    /// Runs a full rebuild under the lock: charts are disposed and recreated, then given value
    /// graphs, state graphs and sliders, in an order where each step uses the charts created by the
    /// steps before it.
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
    /// Clears the chart first so that repeated rebuilds do not add a second distance graph. Without
    /// an MDC source parameter, the graph plots the measurement signal directly. With one, the data
    /// source pairs the live signal with the Distance state and the distance parameter with every
    /// other assigned MDC state.
    /// </summary>
    private void SetDistanceLineGraphToDistanceChart()
    {
        _distanceChart.ClearGraphs();
        var distanceSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
        IOverTimeDataSource distOverTimeDataSource = new NumericSignalOverTimeDataSource(distanceSignal);
        if (_mdcSourceParameter is not null)
        {
            var distanceParameter = DeviceModel.GetParameter<DistanceParameter>();
            var mdcDependentDataSource = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter);
            distOverTimeDataSource = mdcDependentDataSource;
            var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Distance);
            mdcDependentDataSource.AddMdcDependentDataSourceSignal(distanceSignal, MdcSourceParameter.States.Distance);
            mdcDependentDataSource.AddMdcDependentDataSourceParameter(distanceParameter, remainingMdcStates);
        }

        _distanceChart.AddGraph("Distance", distOverTimeDataSource, SignalColors.OverTimeValueColor);
    }

    /// <summary>
    /// Follows the same pattern as the distance graph, keyed on the TempMeas state. Without an MDC
    /// source parameter, the quality or uncertainty parameter is plotted over time. With one, the
    /// measurement signal is paired with TempMeas and the parameter with the other assigned states.
    /// </summary>
    private void SetQualityValueLineGraphToQualityValueChart()
    {
        _qualityValueChart.ClearGraphs();
        var measurementSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
        ILongParameter qualityOrUncertaintyParameter = DeviceModel.HasParameter<QualityValueLongParameter>()
            ? DeviceModel.GetParameter<QualityValueLongParameter>()
            : DeviceModel.GetParameter<UncertaintyValueLongParameter>();
        IOverTimeDataSource measurementOverTimeDataSource = new NumericOverTimeParameterDataSource(qualityOrUncertaintyParameter);
        if (_mdcSourceParameter is not null)
        {
            var mdcDependentDataSource = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter);
            measurementOverTimeDataSource = mdcDependentDataSource;
            var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.TempMeas);
            mdcDependentDataSource.AddMdcDependentDataSourceSignal(measurementSignal, MdcSourceParameter.States.TempMeas);
            mdcDependentDataSource.AddMdcDependentDataSourceParameter(qualityOrUncertaintyParameter, remainingMdcStates);
        }

        _qualityValueChart.AddGraph("Quality value", measurementOverTimeDataSource, SignalColors.OverTimeValueColor);
    }

    /// <summary>
    /// Leaves the chart untouched when the device has no MDC source parameter. Otherwise it
    /// replaces the chart's graph with a data source that pairs the measurement signal with
    /// requiredState and the switch count parameter with remainingMdcStates.
    /// </summary>
    private void SetSscXBarLineGraphToCountChart(IBarOverTimeChartAreaViewModel barOverTimeChartAreaVm, ILongParameter sscXCountParameter, IEnumerable<Enum> remainingMdcStates, Enum requiredState, string graphTitle)
    {
        if (_mdcSourceParameter is null)
        {
            return;
        }

        barOverTimeChartAreaVm.ClearGraphs();
        var countOverTimeDataSource = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter);
        countOverTimeDataSource.AddMdcDependentDataSourceSignal(DeviceModel.GetSignal<MeasurementValueSignal>(), requiredState);
        countOverTimeDataSource.AddMdcDependentDataSourceParameter(sscXCountParameter, remainingMdcStates);

        barOverTimeChartAreaVm.SetGraph(graphTitle, countOverTimeDataSource, SignalColors.StationaryValueColor);
    }

    /// <summary>
    /// Both charts are cast with "as", so a chart that does not implement IHaveTimeControls is
    /// passed on as null; TimeControls.All links every time control in both directions.
    /// </summary>
    private static void BindFunctionOfTimeControlsReciprocal(IChartAreaViewModel firstChart, IChartAreaViewModel secondChart)
    {
        ChartUtils.BindFunctionOfTimeControlsReciprocal(firstChart as IHaveTimeControls, secondChart as IHaveTimeControls, TimeControls.All);
    }

    /// <summary>
    /// Shared by the SSC, quality and alarm binary charts: wraps any state signal in a binary data
    /// source and sets it as the chart's graph in the alert colour.
    /// </summary>
    private static void SetSscXBinaryLineGraphToBinaryChart(IBinaryLineOverTimeChartAreaViewModel binaryChart, string title, IStateSignal signal)
    {
        var dataSourceSsc1 = new BinaryOverTimeSignalDataSource(signal);
        binaryChart.SetGraph(title, dataSourceSsc1, SignalColors.AlertColor);
    }
}

/*
 * Builds and maintains the chart panel of an input/output doc page for one digital output of a
 * device. The digital output source, input scale enable and SSC4 source selection parameters
 * decide which charts should exist, and an analog output addition on the device adds one more.
 * InitializeDeviceDocComponents must run first, because it loads those parameters into fields
 * through InitializeEssentialParameters and every ShouldBeActive property reads them. Charts come
 * from the injected factory and are filled with MDC-dependent or state-signal graphs and with
 * set-point sliders. While the page is active, a change to any of the three parameters is compared
 * against the charts that exist, and on a mismatch the whole set is disposed and rebuilt under a
 * lock.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Selrivan.DeviceModelAdditions;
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.InputScale;

using InputScaleCorner1InParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale.InputScaleCorner1InParameter;
using InputScaleCorner1OutParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale.InputScaleCorner1OutParameter;
using InputScaleCorner2InParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale.InputScaleCorner2InParameter;
using InputScaleCorner2OutParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale.InputScaleCorner2OutParameter;
namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;

public abstract class InputOutputDocViewModelBase : DeviceDocBaseViewModel<SelrivanDeviceModelBase>
{
    /// <summary>
    /// Factory behind every Initialize*Chart method; the charts it returns are registered through
    /// AddDeviceDocComponent.
    /// </summary>
    private readonly IChartAreaFactory _chartAreaFactory;
    /// <summary>
    /// Serialises UpdateActiveCharts, so that a dispose-and-rebuild started from one parameter
    /// change handler is not interleaved with another.
    /// </summary>
    private readonly object _chartInstancesLock = new();
    /// <summary>
    /// Each chart field below is null until its Initialize*Chart method runs, and
    /// DisposeDeviceDocComponents sets it back to null; the *IsActive and *AreActive properties
    /// test exactly this nullness.
    /// </summary>
    private IStationaryChartAreaViewModel? _analogOutputScaleChart;
    /// <summary>
    /// Holds either the output 1 or the output 2 source parameter, chosen in
    /// InitializeEssentialParameters; until then, reading any DigOut property throws a
    /// NullReferenceException.
    /// </summary>
    private IDigitalOutputSourceParameter _digitalOutputSourceParameter = default!;
    private ILineOverTimeChartAreaViewModel? _distanceChart;
    private ILineOverTimeChartAreaViewModel? _frequencyChart;
    private IStationaryChartAreaViewModel? _inputScaleChart;
    private IInputScaleEnableParameter _inputScaleEnableParameter = default!;
    private IMdcSourceParameter _mdcSourceParameter = default!;
    /// <summary>
    /// When true, every slider this class adds is created read-only.
    /// </summary>
    protected bool IsMonitoringDoc;
    private IBinaryLineOverTimeChartAreaViewModel? _ssc1BinaryChart;
    private IBarOverTimeChartAreaViewModel? _ssc1SwitchCountChart;
    private IBinaryLineOverTimeChartAreaViewModel? _ssc2BinaryChart;
    private IBarOverTimeChartAreaViewModel? _ssc2SwitchCountChart;
    private IBinaryLineOverTimeChartAreaViewModel? _ssc3BinaryChart;
    /// <summary>
    /// Declared non-nullable, yet DisposeDeviceDocComponents sets it to null, and the *AreActive
    /// checks compare it with null like the other chart fields.
    /// </summary>
    private IBinaryLineOverTimeChartAreaViewModel _ssc4BinaryChart = default!;
    private ISsc4SourceSelectionParameter _ssc4SourceSelectionParameter = default!;


    protected InputOutputDocViewModelBase(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory
    ) : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
    }

    /// <summary>
    /// Type test against the output 1 subclass; it picks which digital output source parameter is
    /// loaded and which output number goes into binary chart titles.
    /// </summary>
    private bool IsDigitalOutput1Doc => this is InputOutput1DocViewModelBase;

    /// <summary>
    /// The input scale chart is wanted only while the enable parameter is in its Enabled state.
    /// </summary>
    private bool InputScaleChartShouldBeActive =>
        _inputScaleEnableParameter.IsStateActive(InputScaleEnableParameter.States.Enabled);

    /// <summary>
    /// Each ShouldBeActive property maps the routed SSC to a chart pair: SSC1 or SSC2 gives
    /// distance plus that SSC's binary chart, SSC3 gives frequency plus the SSC3 binary chart.
    /// </summary>
    private bool DistanceAndSsc1BinaryChartsShouldBeActive => Ssc1DigOutIsActive;

    private bool DistanceAndSsc2BinaryChartsShouldBeActive => Ssc2DigOutIsActive;

    private bool FrequencyAndSsc3BinaryChartsShouldBeActive => Ssc3DigOutIsActive;

    /// <summary>
    /// SSC4 pairs its binary chart with a switch count chart, and the SSC4 source selection decides
    /// whether that is the SSC1 or the SSC2 counter.
    /// </summary>
    private bool Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive =>
        Ssc4DigOutIsActive && _ssc4SourceSelectionParameter.IsSsc1SwitchCounterActive();

    private bool Ssc2SwitchCountAndSsc4BinaryChartsShouldBeActive =>
        Ssc4DigOutIsActive && _ssc4SourceSelectionParameter.IsSsc2SwitchCounterActive();

    /// <summary>
    /// The IsActive and AreActive properties report what has actually been built, as opposed to
    /// what the parameters currently ask for.
    /// </summary>
    private bool InputScaleChartIsActive => _inputScaleChart != null;
    private bool FrequencyChartIsActive => _frequencyChart != null;
    private bool DistanceChartIsActive => _distanceChart != null;

    /// <summary>
    /// A pair counts as active only when both of its charts exist.
    /// </summary>
    private bool DistanceAndSsc1BinaryChartsAreActive => DistanceChartIsActive && _ssc1BinaryChart != null;

    private bool DistanceAndSsc2BinaryChartsAreActive => DistanceChartIsActive && _ssc2BinaryChart != null;

    private bool FrequencyAndSsc3BinaryChartsAreActive => FrequencyChartIsActive && _ssc3BinaryChart != null;

    /// <summary>
    /// The SSC1 and SSC2 switch count pairs both include the single shared _ssc4BinaryChart.
    /// </summary>
    private bool Ssc1SwitchCountAndSsc4BinaryChartsAreActive
        => _ssc1SwitchCountChart != null && _ssc4BinaryChart != null;

    private bool Ssc2SwitchCountAndSsc4BinaryChartsAreActive
        => _ssc2SwitchCountChart != null && _ssc4BinaryChart != null;

    /// <summary>
    /// A None source overrides the SSC flags, so no SscN DigOut property is true while the output
    /// is disabled.
    /// </summary>
    private bool DigitalOutputIsDisabled => _digitalOutputSourceParameter.IsNoneActive();
    private bool Ssc1DigOutIsActive => !DigitalOutputIsDisabled && _digitalOutputSourceParameter.IsSsc1Active();
    private bool Ssc2DigOutIsActive => !DigitalOutputIsDisabled && _digitalOutputSourceParameter.IsSsc2Active();
    private bool Ssc3DigOutIsActive => !DigitalOutputIsDisabled && _digitalOutputSourceParameter.IsSsc3Active();
    private bool Ssc4DigOutIsActive => !DigitalOutputIsDisabled && _digitalOutputSourceParameter.IsSsc4Active();

    public override int SortingIndex => 2;

    /// <summary>
    /// A rebuild runs first if the parameters no longer match the built charts, for example after
    /// they changed while the page was inactive. Handlers are attached only after that, and
    /// base.ActivateContent runs last.
    /// </summary>
    protected override void ActivateContent()
    {
        if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized()) { UpdateActiveCharts(); }

        // Removing the handler before adding it keeps a single subscription when ActivateContent
        // runs more than once; removing a handler that was never added does nothing.
        _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
        _ssc4SourceSelectionParameter.ValueChanged += Ssc4SourceSelectionParameter_ValueChanged;

        _digitalOutputSourceParameter.ValueChanged -= DigitalOutputSourceParameter_ValueChanged;
        _digitalOutputSourceParameter.ValueChanged += DigitalOutputSourceParameter_ValueChanged;

        _inputScaleEnableParameter.ValueChanged -= InputScaleEnableParameter_ValueChanged;
        _inputScaleEnableParameter.ValueChanged += InputScaleEnableParameter_ValueChanged;

        base.ActivateContent();
    }
    
    /// <summary>
    /// The base class is deactivated first, then the handlers are detached. The null checks cover
    /// deactivation before InitializeEssentialParameters has assigned the parameter fields.
    /// </summary>
    protected override void DeactivateContent()
    {
        base.DeactivateContent();
        
        if (_ssc4SourceSelectionParameter != null)
        {
            _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
        }

        if (_digitalOutputSourceParameter != null)
        {
            _digitalOutputSourceParameter.ValueChanged -= DigitalOutputSourceParameter_ValueChanged;   
        }

        if (_inputScaleEnableParameter != null)
        {
            _inputScaleEnableParameter.ValueChanged -= InputScaleEnableParameter_ValueChanged;    
        }
    }

    /// <summary>
    /// Parameters are loaded before any ShouldBeActive property is read. SSC1 takes precedence over
    /// SSC2 for the distance chart, and the SSC1 counter over the SSC2 counter for SSC4, so at most
    /// one distance pair and one switch count pair are built. For example, with SSC4 routed and the
    /// SSC2 counter selected, only _ssc4BinaryChart and _ssc2SwitchCountChart are created from that
    /// branch.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
        InitializeEssentialParameters();

        if (InputScaleChartShouldBeActive) { InitializeInputScaleChart(); }

        // This chart depends only on whether the device has the analog output addition, not on any
        // parameter, and none of the mismatch checks look at it.
        if (DeviceModel.HasAddition<AnalogOutputAddition>()) { InitializeAnalogOutputScaleChart(); }

        if (DistanceAndSsc1BinaryChartsShouldBeActive)
        {
            InitializeSsc1BinaryChart();
            InitializeDistanceChart();

            // Binding happens only after both charts exist, so that time navigation on either
            // chart also moves the other; the null-forgiving operators rely on the two calls just
            // above.
            BindFunctionOfTimeControlsReciprocal(_distanceChart!, _ssc1BinaryChart!);
        }
        else if (DistanceAndSsc2BinaryChartsShouldBeActive)
        {
            InitializeSsc2BinaryChart();
            InitializeDistanceChart();

            BindFunctionOfTimeControlsReciprocal(_distanceChart!, _ssc2BinaryChart!);
        }

        if (FrequencyAndSsc3BinaryChartsShouldBeActive)
        {
            InitializeSsc3BinaryChart();
            InitializeFrequencyChart();

            BindFunctionOfTimeControlsReciprocal(_frequencyChart!, _ssc3BinaryChart!);
        }

        // The SSC4 binary chart is created in both branches, but only one switch count chart is
        // created next to it.
        if (Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive)
        {
            InitializeSsc4BinaryChart();
            InitializeSsc1SwitchCountChart();

            BindFunctionOfTimeControlsReciprocal(_ssc1SwitchCountChart!, _ssc4BinaryChart);
        }
        else if (Ssc2SwitchCountAndSsc4BinaryChartsShouldBeActive)
        {
            InitializeSsc4BinaryChart();
            InitializeSsc2SwitchCountChart();

            BindFunctionOfTimeControlsReciprocal(_ssc2SwitchCountChart!, _ssc4BinaryChart);
        }
    }

    /// <summary>
    /// Gates on the *AreActive properties rather than the ShouldBeActive ones, so graphs are
    /// attached only to charts that exist, and the same else-if precedence as initialization
    /// applies. The one measurement signal feeds every MDC-dependent data source built here.
    /// </summary>
    protected override void AddValueOverTimeGraphsToCharts()
    {
        MeasurementValueSignal measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();

        if (DistanceAndSsc1BinaryChartsAreActive)
        {
            SetDistanceLineGraphToDistanceChart(measurementValueSignal);

            // The binary chart shows the SSC's state signal under the label "SSC 1"; the SSC2 and
            // SSC3 branches mirror this with their own signal and label.
            Ssc1StateSignal  ssc1StateSignal = DeviceModel.GetSignal<Ssc1StateSignal>();
            SetSscXBinaryLineGraphToBinaryChart(_ssc1BinaryChart!, "SSC 1", ssc1StateSignal);
        }
        else if (DistanceAndSsc2BinaryChartsAreActive)
        {
            SetDistanceLineGraphToDistanceChart(measurementValueSignal);

            Ssc2StateSignal ssc2StateSignal = DeviceModel.GetSignal<Ssc2StateSignal>();
            SetSscXBinaryLineGraphToBinaryChart(_ssc2BinaryChart!, "SSC 2", ssc2StateSignal);
        }

        if (FrequencyAndSsc3BinaryChartsAreActive)
        {
            SetFrequencyLineGraphToFrequencyChart(measurementValueSignal);

            Ssc3StateSignal  ssc3StateSignal = DeviceModel.GetSignal<Ssc3StateSignal>();
            SetSscXBinaryLineGraphToBinaryChart(_ssc3BinaryChart!, "SSC 3", ssc3StateSignal);
        }

        if (Ssc1SwitchCountAndSsc4BinaryChartsAreActive)
        {
            // The count chart shows the live measurement signal while the MDC source is
            // Measurement, and the SSC1 count parameter in every other assigned MDC state, which
            // is why Measurement is excluded from remainingSources.
            Ssc1SwitchCountParameter ssc1SwitchCountParameter = DeviceModel.GetParameter<Ssc1SwitchCountParameter>();
            IEnumerable<Enum> remainingSources = _mdcSourceParameter.GetAssignedStateFlagsExcept(
                MdcSourceParameter.States.Measurement
            );
            Ssc4StateSignal ssc4StateSignal = DeviceModel.GetSignal<Ssc4StateSignal>();

            SetSscXBarLineGraphToCountChart(
                barOverTimeChartAreaVm: _ssc1SwitchCountChart!,
                sscXCountParameter: ssc1SwitchCountParameter,
                remainingMdcStates: remainingSources,
                requiredState: MdcSourceParameter.States.Measurement,
                graphTitle: "SSC 1",
                measurementValueSignal: measurementValueSignal
            );

            SetSscXBinaryLineGraphToBinaryChart(_ssc4BinaryChart, "SSC 4", ssc4StateSignal);
        }
        else if (Ssc2SwitchCountAndSsc4BinaryChartsAreActive)
        {
            // Same split as the SSC1 branch, except that Distance is the state that switches to
            // the live measurement signal.
            Ssc2SwitchCountParameter ssc2SwitchCountParameter = DeviceModel.GetParameter<Ssc2SwitchCountParameter>();
            IEnumerable<Enum> remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(
                MdcSourceParameter.States.Distance
            );
            Ssc4StateSignal ssc4StateSignal = DeviceModel.GetSignal<Ssc4StateSignal>();

            SetSscXBarLineGraphToCountChart(
                barOverTimeChartAreaVm: _ssc2SwitchCountChart!,
                sscXCountParameter: ssc2SwitchCountParameter,
                remainingMdcStates: remainingMdcStates,
                requiredState: MdcSourceParameter.States.Distance,
                graphTitle: "SSC 2",
                measurementValueSignal: measurementValueSignal
            );

            SetSscXBinaryLineGraphToBinaryChart(_ssc4BinaryChart, "SSC 4", ssc4StateSignal);
        }
    }

    /// <summary>
    /// Adds range sliders tied to each SSC's two set points, switch mode and polarity. The distance
    /// chart takes SSC1 or SSC2 set points, the frequency chart takes SSC3, and SSC4 set points go
    /// on whichever switch count chart exists. The fifth argument is true for the distance and
    /// frequency charts and false for the switch count charts.
    /// </summary>
    protected override void AddChartSlidersToCharts()
    {
        if (InputScaleChartIsActive) { SetChartSliderToInputScaleChart(); }

        // Called unconditionally because the method checks for the analog output addition itself.
        SetChartSliderToAnalogOutputChart();

        ILongParameter setPointXSParam;
        ILongParameter setPointXEParam;
        ILongParameter switchModeParameter;
        ILongParameter polarityParameter;

        // This chain tests the distance or frequency chart together with the routed SSC, not the
        // binary chart, so it follows whichever DigOut flag is currently set.
        if (DistanceChartIsActive && Ssc1DigOutIsActive)
        {
            setPointXSParam = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
            setPointXEParam = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>();
            switchModeParameter = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();
            polarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>();

            _distanceChart!.SetChartSliderToChart(
                setPointXSParam,
                setPointXEParam,
                switchModeParameter,
                polarityParameter,
                true
            );
        }
        else if (DistanceChartIsActive && Ssc2DigOutIsActive)
        {
            setPointXSParam = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();
            setPointXEParam = DeviceModel.GetParameter<Ssc2SetPoint2Parameter>();
            switchModeParameter = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();
            polarityParameter = DeviceModel.GetParameter<Ssc2PolarityParameter>();

            _distanceChart!.SetChartSliderToChart(
                setPointXSParam,
                setPointXEParam,
                switchModeParameter,
                polarityParameter,
                true
            );
        }
        else if (FrequencyChartIsActive && Ssc3DigOutIsActive)
        {
            setPointXSParam = DeviceModel.GetParameter<Ssc3SetPoint1Parameter>();
            setPointXEParam = DeviceModel.GetParameter<Ssc3SetPoint2Parameter>();
            switchModeParameter = DeviceModel.GetParameter<Ssc3SwitchModeParameter>();
            polarityParameter = DeviceModel.GetParameter<Ssc3PolarityParameter>();

            _frequencyChart!.SetChartSliderToChart(
                setPointXSParam,
                setPointXEParam,
                switchModeParameter,
                polarityParameter,
                true
            );
        }

        // InitializeDeviceDocComponents builds at most one switch count chart, so in practice at
        // most one of the two ifs below finds its chart; when neither exists, the four fetched
        // parameters go unused.
        if (Ssc4DigOutIsActive)
        {
            setPointXSParam = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
            setPointXEParam = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
            switchModeParameter = DeviceModel.GetParameter<Ssc4SwitchModeParameter>();
            polarityParameter = DeviceModel.GetParameter<Ssc4PolarityParameter>();

            if (Ssc1SwitchCountAndSsc4BinaryChartsAreActive)
            {
                _ssc1SwitchCountChart!.SetChartSliderToChart(
                    setPointXSParam,
                    setPointXEParam,
                    switchModeParameter,
                    polarityParameter,
                    false
                );
            }

            if (Ssc2SwitchCountAndSsc4BinaryChartsAreActive)
            {
                _ssc2SwitchCountChart!.SetChartSliderToChart(
                    setPointXSParam,
                    setPointXEParam,
                    switchModeParameter,
                    polarityParameter,
                    false
                );
            }
        }
    }

    /// <summary>
    /// The base dispose runs first, then every chart field is set to null. This makes all IsActive
    /// properties false, which lets InitializeDeviceDocComponents rebuild from scratch and the
    /// mismatch checks see no leftover charts.
    /// </summary>
    protected override void DisposeDeviceDocComponents()
    {
        base.DisposeDeviceDocComponents();

        _distanceChart = null;
        _frequencyChart = null;
        _ssc1SwitchCountChart = null;
        _ssc2SwitchCountChart = null;
        _inputScaleChart = null;
        _ssc1BinaryChart = null;
        _ssc2BinaryChart = null;
        _ssc3BinaryChart = null;
        _ssc4BinaryChart = null!;
        _analogOutputScaleChart = null;
    }

    /// <summary>
    /// Loads the four parameters that every ShouldBeActive property depends on, then calls
    /// UpdateIfDynamicOrNotInSync on each before any of those properties reads them.
    /// </summary>
    private void InitializeEssentialParameters()
    {
        _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
        _inputScaleEnableParameter = DeviceModel.GetParameter<IInputScaleEnableParameter>();
        _ssc4SourceSelectionParameter = DeviceModel.GetParameter<ISsc4SourceSelectionParameter>();

        // The output 1 subclass reads the Digital Output 1 source; every other subclass reads
        // Digital Output 2.
        if (IsDigitalOutput1Doc)
        {
            _digitalOutputSourceParameter = DeviceModel.GetParameter<IDigitalOutput1SourceParameter>();
        }
        else
        {
            _digitalOutputSourceParameter = DeviceModel.GetParameter<IDigitalOutput2SourceParameter>();
        }

        _mdcSourceParameter.UpdateIfDynamicOrNotInSync();
        _inputScaleEnableParameter.UpdateIfDynamicOrNotInSync();
        _ssc4SourceSelectionParameter.UpdateIfDynamicOrNotInSync();
        _digitalOutputSourceParameter.UpdateIfDynamicOrNotInSync();
    }

    /// <summary>
    /// Returns true when some chart pair is wanted but not built. Each nested level passes when its
    /// pair is either not wanted or already built; the first level that fails drops through to
    /// return true. For example, after the digital output source switches to SSC3 while
    /// _frequencyChart is null, the level for the frequency pair fails and the method returns true.
    /// </summary>
    private bool ChartIsActiveButNotInitialized()
    {
        if (!InputScaleChartShouldBeActive || InputScaleChartIsActive)
        {
            if (!DistanceAndSsc1BinaryChartsShouldBeActive || DistanceAndSsc1BinaryChartsAreActive)
            {
                if (!DistanceAndSsc2BinaryChartsShouldBeActive || DistanceAndSsc2BinaryChartsAreActive)
                {
                    if (!FrequencyAndSsc3BinaryChartsShouldBeActive || FrequencyAndSsc3BinaryChartsAreActive)
                    {
                        if (!Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive
                            || Ssc1SwitchCountAndSsc4BinaryChartsAreActive)
                        {
                            // Once all earlier pairs pass, the SSC2 counter pair alone decides the
                            // result.
                            return Ssc2SwitchCountAndSsc4BinaryChartsShouldBeActive &&
                                   !Ssc2SwitchCountAndSsc4BinaryChartsAreActive;
                        }
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Converse of ChartIsActiveButNotInitialized: a level fails when its chart pair exists
    /// although its ShouldBeActive property is now false, and that failure returns true. For
    /// example, switching the source from SSC1 to None leaves _distanceChart and _ssc1BinaryChart
    /// built while DistanceAndSsc1BinaryChartsShouldBeActive is false, so the level for that pair
    /// fails and the method returns true.
    /// </summary>
    private bool ChartIsNotActiveButInitialized()
    {
        if (InputScaleChartShouldBeActive || !InputScaleChartIsActive)
        {
            if (DistanceAndSsc1BinaryChartsShouldBeActive || !DistanceAndSsc1BinaryChartsAreActive)
            {
                if (DistanceAndSsc2BinaryChartsShouldBeActive || !DistanceAndSsc2BinaryChartsAreActive)
                {
                    if (FrequencyAndSsc3BinaryChartsShouldBeActive || !FrequencyAndSsc3BinaryChartsAreActive)
                    {
                        if (Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive
                            || !Ssc1SwitchCountAndSsc4BinaryChartsAreActive)
                        {
                            if (Ssc2SwitchCountAndSsc4BinaryChartsShouldBeActive
                                || !Ssc2SwitchCountAndSsc4BinaryChartsAreActive)
                            {
                                return !Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive &&
                                       Ssc1SwitchCountAndSsc4BinaryChartsAreActive;
                            }
                        }
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// The axis range is fixed at 0 to 32759. The title names the routed SSC: with SSC 2 routed it
    /// reads "Distance over Time as Input of SSC 2", and with neither SSC 1 nor SSC 2 it keeps only
    /// the base text.
    /// </summary>
    private void InitializeDistanceChart()
    {
        ChartAxisConfig xAxisConfig = new("Distance out (scaled)", Unit.None, 0, 32759);

        string title = "Distance over Time";

        if (Ssc1DigOutIsActive)
        {
            title += " as Input of SSC 1";
        }
        else if (Ssc2DigOutIsActive)
        {
            title += " as Input of SSC 2";
        }

        ChartTitle chartTitle = new(title);

        _distanceChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                chartTitle: chartTitle,
                xAxisConfig: xAxisConfig,
                chartSettingSelector: CreateChartSettingSelector(ChartKeys.Distance)
            )
        );
    }

    private void InitializeFrequencyChart()
    {
        // Frequency axis in kilohertz, fixed at 0 to 1250.
        ChartAxisConfig xAxisConfig = new("Frequency", Unit.KiloHertz, 0, 1250);
        ChartTitle      chartTitle  = new("Frequency over Time as Input of SSC 3");

        _frequencyChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                chartTitle: chartTitle,
                xAxisConfig: xAxisConfig,
                chartSettingSelector: CreateChartSettingSelector(ChartKeys.Frequency)
            )
        );
    }

    /// <summary>
    /// A bar chart with a fixed Y range of 1 to 2.147483e+06; the SSC2 version below differs only
    /// in title and setting key.
    /// </summary>
    private void InitializeSsc1SwitchCountChart()
    {
        ChartTitle chartTitle = new("SSC 1 Switch Counter over Time as Input of SSC 4");

        _ssc1SwitchCountChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(
                chartTitle: chartTitle,
                minY: 1,
                maxY: 2.147483e+06,
                chartSettingSelector: CreateChartSettingSelector(ChartKeys.Ssc1SwitchCount)
            )
        );
    }

    private void InitializeSsc2SwitchCountChart()
    {
        ChartTitle chartTitle = new("SSC 2 Switch Counter over Time as Input of SSC 4");

        _ssc2SwitchCountChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(
                chartTitle: chartTitle,
                minY: 1,
                maxY: 2.147483e+06,
                chartSettingSelector: CreateChartSettingSelector(ChartKeys.Ssc2SwitchCount)
            )
        );
    }

    /// <summary>
    /// All four binary chart initializers differ only in the SSC number given to the title and in
    /// the chart setting key.
    /// </summary>
    private void InitializeSsc1BinaryChart()
    {
        ChartTitle chartTitle = CreateTitleForSscXBinaryChart(sscNumber: 1);

        _ssc1BinaryChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                chartTitle: chartTitle,
                chartSettingSelector: CreateChartSettingSelector(ChartKeys.Ssc1Binary)
            )
        );
    }

    private void InitializeSsc2BinaryChart()
    {
        ChartTitle chartTitle = CreateTitleForSscXBinaryChart(sscNumber: 2);

        _ssc2BinaryChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                chartTitle: chartTitle,
                chartSettingSelector: CreateChartSettingSelector(ChartKeys.Ssc2Binary)
            )
        );
    }

    private void InitializeSsc3BinaryChart()
    {
        ChartTitle chartTitle = CreateTitleForSscXBinaryChart(sscNumber: 3);

        _ssc3BinaryChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                chartTitle: chartTitle,
                chartSettingSelector: CreateChartSettingSelector(ChartKeys.Ssc3Binary)
            )
        );
    }

    private void InitializeSsc4BinaryChart()
    {
        ChartTitle chartTitle = CreateTitleForSscXBinaryChart(sscNumber: 4);

        _ssc4BinaryChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                chartTitle: chartTitle,
                chartSettingSelector: CreateChartSettingSelector(ChartKeys.Ssc4Binary)
            )
        );
    }

    /// <summary>
    /// The output number is added only when the device has a second digital output. For example,
    /// sscNumber 3 on a device with two outputs, shown on the output 2 page, gives "SSC 3 State
    /// over Time as Digital Output 2"; on a device without a second output, no number follows
    /// "Digital Output".
    /// </summary>
    private ChartTitle CreateTitleForSscXBinaryChart(int sscNumber)
    {
        string sscNumberAsDigitalOutput = string.Empty;
        if (DeviceModel.HasDigitalOutput2())
        {
            sscNumberAsDigitalOutput = IsDigitalOutput1Doc ? "1" : "2";
        }
        
        return new ChartTitle($"SSC {sscNumber} State over Time as Digital Output {sscNumberAsDigitalOutput}");
    }

    private void InitializeInputScaleChart()
    {
        // The two input corners form the X values and the two output corners the Y values of the
        // plotted line. Both axes use 0 to 33086.590000000004, while the sliders added later are
        // limited to 0 to 32759.
        TwoPointParameterSet twoPointParameterSet = new(
            x1Parameter: DeviceModel.GetParameter<InputScaleCorner1InParameter>(),
            x2Parameter: DeviceModel.GetParameter<InputScaleCorner2InParameter>(),
            y1Parameter: DeviceModel.GetParameter<InputScaleCorner1OutParameter>(),
            y2Parameter: DeviceModel.GetParameter<InputScaleCorner2OutParameter>()
        )
        {
            MinX = 0,
            MaxX = 33086.590000000004,
            MinY = 0,
            MaxY = 33086.590000000004,
        };

        TwoPointStationaryDataSource inScaleStationaryDataSource = new(
            parameterSet: twoPointParameterSet
        );

        ChartAxisConfig xAxisConfig = new(
            "Distance in",
            Unit.None,
            twoPointParameterSet.MinX,
            twoPointParameterSet.MaxX
        );

        ChartAxisConfig yAxisConfig = new(
            "Distance out (scaled)",
            Unit.None,
            twoPointParameterSet.MinY,
            twoPointParameterSet.MaxY
        );

        _inputScaleChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateStationaryChartAreaViewModel(
                chartTitle: new ChartTitle("Input Scale Configuration"),
                xAxisConfig: xAxisConfig,
                yAxisConfig: yAxisConfig,
                chartSettingSelector: CreateChartSettingSelector(ChartKeys.InputScale)
            )
        );

        // A single unnamed line drawn from the corner parameters; the toolbar is hidden
        // afterwards.
        _inputScaleChart.AddLineGraph(
            string.Empty,
            inScaleStationaryDataSource,
            SignalColors.StationaryValueColor
        );

        _inputScaleChart.IsToolbarVisible = false;
    }

    /// <summary>
    /// The lock covers the whole sequence: dispose all charts, rebuild the wanted set, then add
    /// value graphs, state graphs from the base class and sliders. Graphs and sliders need the new
    /// chart instances, so this order must stay.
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

    private void SetDistanceLineGraphToDistanceChart(INumericSignal measurementValueSignal)
    {
        // Clearing first keeps repeated calls on the same chart from stacking graphs.
        _distanceChart!.ClearGraphs();

        DistanceParameter distanceParameter = DeviceModel.GetParameter<DistanceParameter>();
        // While the MDC source is DistanceAndFrequency, the data source plots the live measurement
        // signal; in every other assigned MDC state it plots the DistanceParameter value instead,
        // so the curve follows the MDC setting.
        NumericMdcDependentOverTimeDataSource mdcDependentDistanceMeasurementDataSource = new(
            mdcSourceParameter: _mdcSourceParameter
        );
        IEnumerable<Enum> mdcDependentDistanceMeasurementDataSourceStates =
            _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.DistanceAndFrequency);

        mdcDependentDistanceMeasurementDataSource.AddMdcDependentDataSourceSignal(
            measurementValueSignal,
            MdcSourceParameter.States.DistanceAndFrequency
        );
        mdcDependentDistanceMeasurementDataSource.AddMdcDependentDataSourceParameter(
            distanceParameter,
            mdcDependentDistanceMeasurementDataSourceStates
        );

        _distanceChart.AddGraph(
            "Distance out (scaled)",
            mdcDependentDistanceMeasurementDataSource,
            SignalColors.OverTimeValueColor
        );
    }

    /// <summary>
    /// Mirrors the distance graph: FrequencyAndDistanceAlg2 selects the live measurement signal,
    /// and every other assigned MDC state selects FrequencyParameter.
    /// </summary>
    private void SetFrequencyLineGraphToFrequencyChart(INumericSignal measurementValueSignal)
    {
        _frequencyChart!.ClearGraphs();

        FrequencyParameter frequencyParameter = DeviceModel.GetParameter<FrequencyParameter>();
        NumericMdcDependentOverTimeDataSource mdcDependentFrequencyMeasurementDataSource = new(
            mdcSourceParameter: _mdcSourceParameter
        );
        IEnumerable<Enum> mdcDependentFrequencyMeasurementDataSourceStates =
            _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.FrequencyAndDistanceAlg2);

        mdcDependentFrequencyMeasurementDataSource.AddMdcDependentDataSourceSignal(
            measurementValueSignal,
            MdcSourceParameter.States.FrequencyAndDistanceAlg2
        );
        mdcDependentFrequencyMeasurementDataSource.AddMdcDependentDataSourceParameter(
            frequencyParameter,
            mdcDependentFrequencyMeasurementDataSourceStates
        );

        _frequencyChart.AddGraph(
            "Frequency",
            mdcDependentFrequencyMeasurementDataSource,
            SignalColors.OverTimeValueColor
        );
    }

    /// <summary>
    /// Shared by the SSC1 and SSC2 counters. The measurement signal is plotted while the MDC source
    /// is requiredState, and the count parameter in every state in remainingMdcStates. The caller
    /// builds remainingMdcStates as the assigned states except requiredState, so the two sets do
    /// not overlap.
    /// </summary>
    private void SetSscXBarLineGraphToCountChart(
        IBarOverTimeChartAreaViewModel barOverTimeChartAreaVm,
        ILongParameter sscXCountParameter,
        IEnumerable<Enum> remainingMdcStates,
        Enum requiredState,
        string graphTitle,
        INumericSignal measurementValueSignal
    )
    {
        // Existing graphs are cleared before SetGraph installs the new data source.
        barOverTimeChartAreaVm.ClearGraphs();
        NumericMdcDependentOverTimeDataSource mdcDependentSscXCountDataSource = new(
            mdcSourceParameter: _mdcSourceParameter
        );

        mdcDependentSscXCountDataSource.AddMdcDependentDataSourceSignal(
            measurementValueSignal,
            requiredState
        );
        mdcDependentSscXCountDataSource.AddMdcDependentDataSourceParameter(
            sscXCountParameter,
            remainingMdcStates
        );

        barOverTimeChartAreaVm.SetGraph(
            graphTitle,
            mdcDependentSscXCountDataSource,
            SignalColors.StationaryValueColor
        );
    }

    /// <summary>
    /// The horizontal slider moves the two input corners and the vertical slider the two output
    /// corners. Both are limited to 0 to 32759, kept inside the chart range, and read-only on the
    /// monitoring doc.
    /// </summary>
    private void SetChartSliderToInputScaleChart()
    {
        _inputScaleChart!.AddRangeSlider(
            new()
            {
                Orientation              = SliderOrientation.Horizontal,
                KeepSliderInChartRange   = true,
                ParameterLowerSlider     = DeviceModel.GetParameter<InputScaleCorner1InParameter>(),
                ParameterUpperSlider     = DeviceModel.GetParameter<InputScaleCorner2InParameter>(),
                IsReadOnly               = IsMonitoringDoc,
                MinRange                 = 0,
                MaxRange                 = 32759,
            }
        );

        _inputScaleChart.AddRangeSlider(
            new()
            {
                Orientation            = SliderOrientation.Vertical,
                KeepSliderInChartRange = true,
                ParameterLowerSlider   = DeviceModel.GetParameter<InputScaleCorner1OutParameter>(),
                ParameterUpperSlider   = DeviceModel.GetParameter<InputScaleCorner2OutParameter>(),
                IsReadOnly             = IsMonitoringDoc,
                MinRange               = 0,
                MaxRange               = 32759,
            }
        );
    }

    /// <summary>
    /// The three ValueChanged handlers do the same work; which parameter changed makes no
    /// difference.
    /// </summary>
    private void DigitalOutputSourceParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        UpdateActiveChartsIfNecessary();
    }

    private void InputScaleEnableParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        UpdateActiveChartsIfNecessary();
    }

    private void Ssc4SourceSelectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateActiveChartsIfNecessary();
    }

    /// <summary>
    /// Rebuilds only when the built charts no longer match the parameters, so a value change that
    /// leaves the wanted chart set unchanged costs nothing. The call afterwards goes to
    /// base.ActivateContent, not to this class's override, so the event subscriptions are left as
    /// they are.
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
    /// X uses the min and max distance parameters over 0 to 32759. Y uses the min and max voltage
    /// parameters, with the axis bounds taken from their limiters and YFactor from the min
    /// parameter's Factor.
    /// </summary>
    private void InitializeAnalogOutputScaleChart()
    {
        AnalogOutputMinValueLongParameter analogOutputMinValue
            = DeviceModel.GetParameter<AnalogOutputMinValueLongParameter>();
        AnalogOutputMaxValueLongParameter analogOutputMaxValue
            = DeviceModel.GetParameter<AnalogOutputMaxValueLongParameter>();

        TwoPointParameterSet twoPointParameterSet = new(
            x1Parameter: DeviceModel.GetParameter<AnalogOutputMinDistanceValueParameter>(),
            x2Parameter: DeviceModel.GetParameter<AnalogOutputMaxDistanceValueParameter>(),
            y1Parameter: analogOutputMinValue,
            y2Parameter: analogOutputMaxValue
        )
        {
            YFactor = analogOutputMinValue.Factor,
            MinX    = 0,
            MaxX    = 32759,
            MinY    = analogOutputMinValue.Limiter.Min,
            MaxY    = analogOutputMaxValue.Limiter.Max,
        };

        TwoPointStationaryDataSource analogOutStationaryDataSource = new(
            parameterSet: twoPointParameterSet
        );

        ChartAxisConfig xAxisConfig = new(
            "Distance out (scaled)",
            Unit.None,
            twoPointParameterSet.MinX,
            twoPointParameterSet.MaxX
        );

        ChartAxisConfig yAxisConfig = new(
            "Output voltage",
            Unit.Volt,
            twoPointParameterSet.MinY,
            twoPointParameterSet.MaxY
        );

        _analogOutputScaleChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateStationaryChartAreaViewModel(
                chartTitle: new ChartTitle("Analog Output Configuration"),
                xAxisConfig: xAxisConfig,
                yAxisConfig: yAxisConfig,
                chartSettingSelector: CreateChartSettingSelector(ChartKeys.AnalogOutputScale)
            )
        );

        // A single unnamed line with the toolbar hidden, like the input scale chart.
        _analogOutputScaleChart.AddLineGraph(
            string.Empty,
            analogOutStationaryDataSource,
            SignalColors.StationaryValueColor
        );

        _analogOutputScaleChart.IsToolbarVisible = false;
    }

    private void SetChartSliderToAnalogOutputChart()
    {
        // Repeats the addition check from InitializeDeviceDocComponents, so
        // _analogOutputScaleChart has been built whenever this branch runs; a null DeviceModel
        // also skips the sliders.
        if (DeviceModel?.HasAddition<AnalogOutputAddition>() ?? false)
        {
            // Unlike the input scale sliders, these set no MinRange or MaxRange.
            _analogOutputScaleChart!.AddRangeSlider(
                new()
                {
                    Orientation            = SliderOrientation.Horizontal,
                    KeepSliderInChartRange = true,
                    ParameterLowerSlider   = DeviceModel.GetParameter<AnalogOutputMinDistanceValueParameter>(),
                    ParameterUpperSlider   = DeviceModel.GetParameter<AnalogOutputMaxDistanceValueParameter>(),
                    IsReadOnly             = IsMonitoringDoc
                }
            );

            _analogOutputScaleChart!.AddRangeSlider(
                new()
                {
                    Orientation            = SliderOrientation.Vertical,
                    KeepSliderInChartRange = true,
                    ParameterLowerSlider   = DeviceModel.GetParameter<AnalogOutputMinValueLongParameter>(),
                    ParameterUpperSlider   = DeviceModel.GetParameter<AnalogOutputMaxValueLongParameter>(),
                    IsReadOnly             = IsMonitoringDoc
                }
            );
        }
    }

    /// <summary>
    /// Both charts are cast with as to IHaveTimeControls and bound for all time controls, so
    /// navigation on either chart is mirrored on the other.
    /// </summary>
    private static void BindFunctionOfTimeControlsReciprocal(
        IChartAreaViewModel firstChart,
        IChartAreaViewModel secondChart
    )
    {
        ChartUtils.BindFunctionOfTimeControlsReciprocal(
            firstChart as IHaveTimeControls,
            secondChart as IHaveTimeControls,
            TimeControls.All
        );
    }

    /// <summary>
    /// Wraps the state signal in a binary data source and installs it as the chart's graph with the
    /// alert color.
    /// </summary>
    private static void SetSscXBinaryLineGraphToBinaryChart(
        IBinaryLineOverTimeChartAreaViewModel binaryChart,
        string title,
        IStateSignal signal
    )
    {
        BinaryOverTimeSignalDataSource ssc1SignalDataSource = new(
            stateSignal: signal
        );

        binaryChart!.SetGraph(
            title: title,
            dataSource: ssc1SignalDataSource,
            color: SignalColors.AlertColor
        );
    }
}

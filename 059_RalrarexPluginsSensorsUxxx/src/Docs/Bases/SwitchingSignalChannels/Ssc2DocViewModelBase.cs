/*
 * Builds the SSC 2 document for a Uxxx device. It always shows a chart of the SSC 2 binary state
 * over time, plus a distance chart and/or a level chart as input, depending on which device
 * additions are present. InitializeDeviceDocComponents creates the chart areas and stores them in
 * fields. The graph, state-graph and slider overrides read those fields and skip any chart left
 * null, so they produce nothing useful unless initialization ran first. IsMonitoringDoc picks
 * which tabbed document this one belongs to and makes every slider read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ssc = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.SwitchingSignalChannels;

/// <summary>
/// Abstract base for SSC 2 monitoring and parametrization documents: derived classes set
/// IsMonitoringDoc to choose the flavour, and everything else here builds charts, graphs and set
/// point sliders from the device model.
/// </summary>
public abstract class Ssc2DocViewModelBase : DeviceDocBaseViewModel<UxxxDeviceModelBase>, IHaveSubTitle
{
    #region Fields

    /// <summary>
    /// Used only by the three private Initialize methods to create the chart areas stored in the
    /// fields below.
    /// </summary>
    private readonly IChartAreaFactory _chartAreaFactory;

    /// <summary>
    /// Stays null unless the device model has an IDistanceAddition; every later use checks for null
    /// or uses the null-conditional operator.
    /// </summary>
    private ILineOverTimeChartAreaViewModel? _distanceChartAreaVm;

    /// <summary>
    /// Stays null unless the device model has a LevelAddition, so level graphs and sliders are
    /// skipped otherwise.
    /// </summary>
    private ILineOverTimeChartAreaViewModel? _levelChartAreaVm;

    /// <summary>
    /// Created unconditionally at the start of InitializeDeviceDocComponents, so it is non-null for
    /// the later overrides.
    /// </summary>
    private IBinaryLineOverTimeChartAreaViewModel? _sscBinaryLineChartAreaVm;

    /// <summary>
    /// Holds "Distance", "Level" or null, derived from the device additions during
    /// InitializeDeviceDocComponents.
    /// </summary>
    private string? _subTitle;

    /// <summary>
    /// States if a monitoring doc should be initialized or a parametrization doc
    /// </summary>
    protected bool IsMonitoringDoc;

    #endregion

    #region Constructors

    protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(
        deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
    }

    #endregion

    #region Properties

    public override string DisplayName => DocTitles.Ssc2;

    /// <inheritdoc />
    public string? SubTitle
    {
        get => _subTitle;
        // Private because the subtitle is computed only from the device model's additions, never
        // set from outside.
        private set => Set(ref _subTitle, value);
    }

    /// <inheritdoc />
    public override int SortingIndex => 1;

    #endregion

    #region IAssociableItem

    /// <inheritdoc />
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // Reads the protected flag, so a derived class must set it before association is queried.
        if (IsMonitoringDoc)
        {
            return item is Monitoring.SubDocs.SwitchingSignalChannels.SscsMonitoringTabbedDocViewModel;
        }

        return item is Parametrization.SubDocs.SwitchingSignalChannels.SscsParametrizationTabbedDocViewModel;
    }

    #endregion

    #region Underlay Methodes

    /// <inheritdoc />
    protected override void InitializeDeviceDocComponents()
    {
        // Created first so the binary chart exists when the time controls are bound at the end of
        // this method.
        InitializeSsc2BinaryChart();

        // If a device has both additions, the subtitle is "Distance", while the two checks below
        // still create both the distance and the level chart.
        if (DeviceModel.HasAddition<Uxxx.DeviceModelAdditions.Interfaces.IDistanceAddition>())
        {
            SubTitle = "Distance";
        }
        else if (DeviceModel.HasAddition<Uxxx.DeviceModelAdditions.LevelAddition>())
        {
            SubTitle = "Level";
        }
        else
        {
            SubTitle = null;
        }

        if (DeviceModel.HasAddition<Uxxx.DeviceModelAdditions.Interfaces.IDistanceAddition>())
        {
            InitializeMeasurementValueChart();
        }

        if (DeviceModel.HasAddition<Uxxx.DeviceModelAdditions.LevelAddition>())
        {
            InitializeLevelValueChart();
        }

        // useful to have close distance value with state of ssc, because else the two graphs are similar
        // and looks like ssc has its level according to distance
        // but distance can be bigger, although ssc is switching already
        if (_distanceChartAreaVm != null && _sscBinaryLineChartAreaVm != null)
        {
            // Pause state and maximum x-axis range are kept in sync in both directions, so the
            // distance curve and the SSC state line cover the same time window.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(_distanceChartAreaVm as IHaveTimeControls,
                _sscBinaryLineChartAreaVm as IHaveTimeControls,
                TimeControls.IsPaused | TimeControls.XAxisMaxRange);
        }

        if (_levelChartAreaVm != null && _sscBinaryLineChartAreaVm != null)
        {
            // Same two-way binding for the level chart, so with both additions present the binary
            // chart is bound to both value charts.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(_levelChartAreaVm as IHaveTimeControls,
                _sscBinaryLineChartAreaVm as IHaveTimeControls,
                TimeControls.IsPaused | TimeControls.XAxisMaxRange);
        }
    }

    /// <inheritdoc />
    protected override void AddValueOverTimeGraphsToCharts()
    {
        // Keyed on the parameter rather than on the addition that created the chart. If the chart
        // was never created, the data source is still built, but the null-conditional AddGraph
        // below does nothing.
        if (DeviceModel.HasParameter<DistanceParameter>())
        {
            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();

            var distanceParameter = DeviceModel.GetParameter<DistanceParameter>();

            // One source whose value follows MdcSourceParameter: the measurement signal is
            // registered under the Measurement code, and the distance parameter under the three
            // codes listed below.
            var measurementValueDataSource =
                new NumericMdcDependentOverTimeDataSource(mdcSourceParameter, null);

            // Each branch builds its own list instead of sharing one, so the distance and level
            // sources hold separate collections.
            var dependentMdcCodes = new List<Enum>
            {
                MdcSourceParameter.States.ApplicationData,
                MdcSourceParameter.States.Current,
                MdcSourceParameter.States.Setup
            };
            measurementValueDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal,
                MdcSourceParameter.States.Measurement);
            measurementValueDataSource.AddMdcDependentDataSourceParameter(distanceParameter, dependentMdcCodes);

            _distanceChartAreaVm?.AddGraph("Distance", measurementValueDataSource, SignalColors.OverTimeValueColor);
        }

        if (DeviceModel.HasParameter<LevelParameter>())
        {
            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var levelParameter = DeviceModel.GetParameter<LevelParameter>();

            var levelValueDataSource =
                new NumericMdcDependentOverTimeDataSource(mdcSourceParameter, null);

            var dependentMdcCodes = new List<Enum>
            {
                MdcSourceParameter.States.ApplicationData,
                MdcSourceParameter.States.Current,
                MdcSourceParameter.States.Setup
            };
            // Uses the same measurement signal as the distance graph, but registered under the
            // Level code instead of Measurement.
            levelValueDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal,
                MdcSourceParameter.States.Level);
            levelValueDataSource.AddMdcDependentDataSourceParameter(levelParameter, dependentMdcCodes);

            _levelChartAreaVm?.AddGraph("Level", levelValueDataSource, SignalColors.OverTimeValueColor);
        }

        // Built whenever this method runs. SetGraph is used instead of AddGraph, which fits a
        // chart that shows a single state line.
        var ssc2BinaryDataSource =
            new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc2StateSignal>());
        _sscBinaryLineChartAreaVm?.SetGraph("SSC 2", ssc2BinaryDataSource, SignalColors.AlertColor);
    }

    /// <inheritdoc />
    protected override void AddStateOverTimeGraphsToCharts()
    {
        // Quality is drawn only on the distance chart; the level chart never gets this state
        // graph.
        if (DeviceModel.HasSignal<QualityBitStateSignal>())
        {
            if (_distanceChartAreaVm != null)
            {
                // Maps signal value 0 to "Ok" and 1 to "Critical signal", each with its own
                // colour.
                var stateGraphConfigurations = new List<StateOverTimeGraphState>
                {
                    new("Ok", SignalColors.OkColor, 0),
                    new("Critical signal", SignalColors.AlertColor, 1)
                };

                var qualityStateDataSource =
                    new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<QualityBitStateSignal>());
                _distanceChartAreaVm.AddStateGraph("Quality", qualityStateDataSource, stateGraphConfigurations);
            }
        }
    }

    /// <inheritdoc />
    protected override void AddChartSlidersToCharts()
    {
        // Sliders are added only when the distance chart exists and the device has set point 2;
        // set point 1, switch mode and polarity are then fetched without their own presence
        // checks.
        if (_distanceChartAreaVm != null && DeviceModel.HasParameter<Ssc2SetPoint2Parameter>())
        {
            var setPoint2Parameter = DeviceModel.GetParameter<Ssc2SetPoint2Parameter>();
            var setPoint1Parameter = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();
            var switchModeParameter = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();
            // One condition per switch mode. Hysteresis shows the range slider, SinglePoint shows
            // the single set point 1 slider, and Window shows the two separate sliders, so only
            // the sliders for the current mode appear.
            var hysteresisVisibilityCondition =
                new StateVisibilityCondition(switchModeParameter, Ssc2SwitchModeParameter.States.Hysteresis);
            var windowVisibilityCondition =
                new StateVisibilityCondition(switchModeParameter, Ssc2SwitchModeParameter.States.Window);
            var pointVisibilityCondition =
                new StateVisibilityCondition(switchModeParameter, Ssc2SwitchModeParameter.States.SinglePoint);


            // Hysteresis range: set point 2 is the lower handle and set point 1 the upper one,
            // with no limit between them.
            var setPoint2SliderConfig = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                TitleLowerSlider = "Switch point 2",
                TitleUpperSlider = "Switch point 1",
                ParameterLowerSlider = setPoint2Parameter,
                ParameterUpperSlider = setPoint1Parameter,
                VisibilityCondition = hysteresisVisibilityCondition,
                IsLimitationByOtherSliderEnabled = false, // Other SSCs can also deactivate this behaviour
                IsReadOnly = IsMonitoringDoc
            };

            // Single point mode uses only set point 1.
            var setPoint1SliderConfig = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point",
                Parameter = setPoint1Parameter,
                VisibilityCondition = pointVisibilityCondition,
                IsReadOnly = IsMonitoringDoc
            };

            // Window mode shows set point 1 and set point 2 as two independent sliders, each with
            // the area above it filled, instead of one range slider.
            var windowSetpointSliderConfig = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point 1",
                Parameter = setPoint1Parameter,
                VisibilityCondition = windowVisibilityCondition,
                IsBackgroundUpperFilled = true,
                IsReadOnly = IsMonitoringDoc
            };
            var windowSetpoint2SliderConfig = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point 2",
                Parameter = setPoint2Parameter,
                VisibilityCondition = windowVisibilityCondition,
                IsBackgroundUpperFilled = true,
                IsReadOnly = IsMonitoringDoc
            };

            // All four sliders are added whatever the current mode; their visibility conditions
            // decide which ones show.
            var sscSwitchingPointAreaSlider = _distanceChartAreaVm.AddSlider(setPoint1SliderConfig
            );

            var sscSwitchingPointAreaRangeSlider =
                _distanceChartAreaVm.AddRangeSlider(
                    setPoint2SliderConfig);

            var windowSwitchingPoint1Slider = _distanceChartAreaVm.AddSlider(
                windowSetpointSliderConfig);

            var windowSwitchingPoint2Slider = _distanceChartAreaVm.AddSlider(
                windowSetpoint2SliderConfig);

            var polarityParameter = DeviceModel.GetParameter<Ssc2PolarityParameter>();

            // Bind the switch point band visibility to the polarity parameter for the Window or Hysteresis mode 
            var polarityStates = polarityParameter.EnumDeviceStates();

            // True when any state offered by the polarity parameter has the OuterInner flag; the
            // pattern match skips states whose Flag is another type.
            var hasOuterInnerPolarityStates = polarityStates.Any(x =>
                x.Flag is Ssc.Base.Misc.PolarityParameterBase.States code &&
                code == Ssc.Base.Misc.PolarityParameterBase.States.OuterInner);
            // Devices offering OuterInner bind band visibility to the OuterInner/VN pair. All
            // other devices use the NO/NC pair, so the highlighted band follows whichever polarity
            // naming the device uses.
            if (hasOuterInnerPolarityStates)
            {
                // The range slider takes the inner/outer variant of the binding, while the single
                // sliders take the lower/upper variant.
                sscSwitchingPointAreaRangeSlider.BindInnerOuterBandVisibilityToParameter(polarityParameter,
                    Ssc.Base.Misc.PolarityParameterBase.States.OuterInner,
                    Ssc.Base.Misc.PolarityParameterBase.States.VN);
                sscSwitchingPointAreaSlider.BindLowerUpperBandVisibilityToParameter(polarityParameter,
                    Ssc.Base.Misc.PolarityParameterBase.States.OuterInner,
                    Ssc.Base.Misc.PolarityParameterBase.States.VN);
                windowSwitchingPoint1Slider.BindLowerUpperBandVisibilityToParameter(polarityParameter,
                    Ssc.Base.Misc.PolarityParameterBase.States.OuterInner,
                    Ssc.Base.Misc.PolarityParameterBase.States.VN);
                windowSwitchingPoint2Slider.BindLowerUpperBandVisibilityToParameter(polarityParameter,
                    Ssc.Base.Misc.PolarityParameterBase.States.OuterInner,
                    Ssc.Base.Misc.PolarityParameterBase.States.VN);
            }
            else
            {
                sscSwitchingPointAreaRangeSlider.BindInnerOuterBandVisibilityToParameter(polarityParameter,
                    Ssc.Base.Misc.PolarityParameterBase.States.NO,
                    Ssc.Base.Misc.PolarityParameterBase.States.NC);
                sscSwitchingPointAreaSlider.BindLowerUpperBandVisibilityToParameter(polarityParameter,
                    Ssc.Base.Misc.PolarityParameterBase.States.NO,
                    Ssc.Base.Misc.PolarityParameterBase.States.NC);
                windowSwitchingPoint1Slider.BindLowerUpperBandVisibilityToParameter(polarityParameter,
                    Ssc.Base.Misc.PolarityParameterBase.States.NO,
                    Ssc.Base.Misc.PolarityParameterBase.States.NC);
                windowSwitchingPoint2Slider.BindLowerUpperBandVisibilityToParameter(polarityParameter,
                    Ssc.Base.Misc.PolarityParameterBase.States.NO,
                    Ssc.Base.Misc.PolarityParameterBase.States.NC);
            }
        }

        // The level chart gets a single set point 1 slider with no switch mode condition, so it
        // shows in every mode.
        if (_levelChartAreaVm != null && DeviceModel.HasParameter<LevelParameter>())
        {
            var setPoint1Parameter = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();
            var setPoint1SliderConfig = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point",
                Parameter = setPoint1Parameter,
                IsReadOnly = IsMonitoringDoc
            };

            var sscSwitchingPointLevelSlider = _levelChartAreaVm.AddSlider(
                setPoint1SliderConfig);

            var polarityParameter = DeviceModel.GetParameter<Ssc2PolarityParameter>();
            // Unlike the distance chart, this binding always uses the OuterInner/VN pair, without
            // checking which states the polarity parameter offers.
            sscSwitchingPointLevelSlider.BindLowerUpperBandVisibilityToParameter(polarityParameter,
                Ssc.Base.Misc.PolarityParameterBase.States.OuterInner, Ssc.Base.Misc.PolarityParameterBase.States.VN);
        }
    }

    #endregion

    #region Private Methodes

    private void InitializeSsc2BinaryChart()
    {
        // ************** SSC 2 State Line *******
        var chartTitle = new ChartTitle("SSC 2 State over Time");
        // AddDeviceDocComponent returns the created chart area, which is kept so later overrides
        // can add graphs and bind time controls.
        _sscBinaryLineChartAreaVm =
            AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitle,
                CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
    }

    private void InitializeLevelValueChart()
    {
        // ************** Level Chart
        var yAxis = new ChartAxisConfig(
            DeviceModel.GetParameter<ILevelParameter>());
        var lineChartTitle = new ChartTitle("Level over Time as Input of SSC 2");
        _levelChartAreaVm = AddDeviceDocComponent(
            _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(lineChartTitle, yAxis,
                CreateChartSettingSelector(ChartKeys.Level)));
    }

    private void InitializeMeasurementValueChart()
    {
        // ************** Distance Chart
        var measurementYaxis = new ChartAxisConfig(DeviceModel.GetParameter<IDistanceParameter>());
        var lineOverTimeChartTitle = new ChartTitle("Distance over Time as Input of SSC 2");
        // Assigned before the set point check below so the y range can be applied to this chart
        // area.
        _distanceChartAreaVm = AddDeviceDocComponent(
            _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(lineOverTimeChartTitle, measurementYaxis,
                CreateChartSettingSelector(ChartKeys.Distance)));

        // When set point 2 exists, the y range is set to its limiter's Min and Max, so the axis
        // spans the values set point 2 may take.
        if (DeviceModel.HasParameter<Ssc2SetPoint2Parameter>())
        {
            var setPoint2Parameter = DeviceModel.GetParameter<Ssc2SetPoint2Parameter>();
            // Null check in addition to HasParameter before the limiter is read.
            if (setPoint2Parameter != null)
            {
                _distanceChartAreaVm.SetAxisYRangeByCode(setPoint2Parameter.Limiter.Min,
                    setPoint2Parameter.Limiter.Max);
            }
        }
    }

    #endregion
}

/*
 * Builds the SSC 1 doc for a Selrivan device: a line chart of the distance input and a binary
 * chart of the SSC 1 state over time, plus switch point sliders on the distance chart. The
 * IsMonitoringDoc flag picks whether the doc attaches to the monitoring or the parametrization SSC
 * tabbed doc, and it makes every slider read-only in the monitoring case.
 * InitializeDeviceDocComponents creates both charts and fills the two chart fields. The graph and
 * slider methods then read those fields and the device model's parameters and signals, so they
 * depend on the charts already existing.
 */
using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring.SubDocs.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.SwitchingSignalChannels;

public abstract class Ssc1DocViewModelBase : DeviceDocBaseViewModel<SelrivanDeviceModelBase>, IHaveSubTitle
{
    #region Fields

    private readonly IChartAreaFactory _chartAreaFactory;
    /// <summary>
    /// Both chart fields stay null until InitializeDeviceDocComponents assigns them, and graph and
    /// slider setup use them without checks.
    /// </summary>
    private ILineOverTimeChartAreaViewModel _distanceValueChart;
    private IBinaryLineOverTimeChartAreaViewModel _ssc1BinaryChart;
    /// <summary>
    /// If no derived class sets this flag, the doc pairs with the parametrization tabbed doc and
    /// its sliders stay editable.
    /// </summary>
    protected bool IsMonitoringDoc;

    #endregion

    #region Ctor

    protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
        DisplayName = DocTitles.Ssc1;
    }

    #endregion

    public override int SortingIndex => 0;
    
    public string SubTitle => "Distance";

    /// <summary>
    /// Matching is by the concrete tabbed doc type only, and the same flag also sets the read-only
    /// state of the sliders below.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) =>
        IsMonitoringDoc
            ? item is SscsMonitoringTabbedDocViewModel
            : item is SscsParametrizationTabbedDocViewModel;

    protected override void InitializeDeviceDocComponents()
    {
        // Both charts must exist before the ChartUtils call, which receives each one through its
        // IHaveTimeControls interface.
        InitializeSsc1BinaryChart();
        InitializeDistanceChart();
        ChartUtils.BindFunctionOfTimeControlsReciprocal(_distanceValueChart as IHaveTimeControls, _ssc1BinaryChart as IHaveTimeControls);
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        var sourceParam = DeviceModel.GetParameter<MdcSourceParameter>();
        var measurementSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
        var distanceParam = DeviceModel.GetParameter<DistanceParameter>();

        // The plotted values follow the MDC source parameter: the measurement signal is registered
        // for the Distance state, and the distance parameter is registered for every other
        // assigned state. For example, with the source set to any state other than Distance, the
        // data comes from distanceParam.
        NumericMdcDependentOverTimeDataSource dataSource = new(sourceParam);
        var distanceMdcValues = sourceParam.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Distance);
        dataSource.AddMdcDependentDataSourceSignal(measurementSignal,
                                                   MdcSourceParameter.States.Distance);
        dataSource.AddMdcDependentDataSourceParameter(distanceParam, distanceMdcValues);

        _distanceValueChart.AddGraph("Distance out (scaled)", dataSource, Ralrarex.Visuals.SensorPlugin.SignalColors.OverTimeValueColor);

        BinaryOverTimeSignalDataSource binaryDataSource = new(DeviceModel.GetSignal<Ssc1StateSignal>(), false);
        _ssc1BinaryChart.SetGraph("SSC 1",
                                  binaryDataSource,
                                  Ralrarex.Visuals.SensorPlugin.SignalColors.AlertColor);
    }

    protected override void AddChartSlidersToCharts()
    {
        var switchModeParam = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();
        var sp2Parameter = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>();
        var sp1Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();

        // Each switch mode gets its own visibility condition, so each slider is shown only while
        // Ssc1SwitchModeParameter holds its mode: Window, Hysteresis or SinglePoint.
        StateVisibilityCondition windowModeVisibilityCondition = new(switchModeParam, Ssc1SwitchModeParameter.States.Window);
        StateVisibilityCondition hysteresisModeVisibilityCondition = new(switchModeParam, Ssc1SwitchModeParameter.States.Hysteresis);
        StateVisibilityCondition switchPointModeVisibilityCondition = new(switchModeParam, Ssc1SwitchModeParameter.States.SinglePoint);

        // The window and hysteresis range sliders share the same pair, with set point 2 on the
        // lower handle and set point 1 on the upper, and mutual limitation is turned off; they
        // differ only in their visibility condition.
        ChartRangeSliderConfig windowSliderConfig = new()
        {
            Orientation = SliderOrientation.Horizontal,
            TitleLowerSlider = "Switch point 2",
            TitleUpperSlider = "Switch point 1",
            ParameterLowerSlider = sp2Parameter,
            ParameterUpperSlider = sp1Parameter,
            VisibilityCondition = windowModeVisibilityCondition,
            IsLimitationByOtherSliderEnabled = false,
            IsReadOnly = IsMonitoringDoc,
        };
        ChartRangeSliderConfig hysteresisSliderConfig = new()
        {
            Orientation = SliderOrientation.Horizontal,
            TitleLowerSlider = "Switch point 2",
            TitleUpperSlider = "Switch point 1",
            ParameterLowerSlider = sp2Parameter,
            ParameterUpperSlider = sp1Parameter,
            VisibilityCondition = hysteresisModeVisibilityCondition,
            IsLimitationByOtherSliderEnabled = false,
            IsReadOnly = IsMonitoringDoc,
        };
        // Single point mode needs one slider, bound to set point 1 alone.
        ChartSliderConfig switchPointSliderConfig = new()
        {
            Orientation = SliderOrientation.Horizontal,
            Title = "Switch point",
            Parameter = sp1Parameter,
            VisibilityCondition = switchPointModeVisibilityCondition,
            IsReadOnly = IsMonitoringDoc,
        };

        // The hysteresis slider's return value is not kept, because only the other two sliders get
        // polarity bindings below.
        _distanceValueChart.AddRangeSlider(hysteresisSliderConfig);
        var switchPointSlider = _distanceValueChart.AddSlider(switchPointSliderConfig);
        var windowSlider = _distanceValueChart.AddRangeSlider(windowSliderConfig);

        //setup extra visibility modifiers for inner-outer-bands with polarity
        var polarityParam = DeviceModel.GetParameter<Ssc1PolarityParameter>();
        // Both bindings key on the same two polarity states, NC and NO. The window slider ties
        // them to its inner and outer bands, and the single point slider ties them to its lower
        // and upper bands.
        windowSlider.BindInnerOuterBandVisibilityToParameter(polarityParam,
                                                             global::Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States.DistancesBetweenSetPointsAreSmallerNc,
                                                             global::Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States.DistancesBetweenSetPointsAreLargerNo);
        switchPointSlider.BindLowerUpperBandVisibilityToParameter(polarityParam,
                                                                  global::Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States.DistancesBetweenSetPointsAreSmallerNc,
                                                                  global::Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States.DistancesBetweenSetPointsAreLargerNo);
    }

    #region Private Methods

    private void InitializeSsc1BinaryChart()
    {
        ChartTitle title = new("SSC 1 State over Time");
        // Each chart gets a settings selector from its own ChartKeys entry, with the key cast to
        // Enum.
        _ssc1BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(title, CreateChartSettingSelector((Enum)ChartKeys.Ssc1Binary)));
    }

    private void InitializeDistanceChart()
    {
        // The value axis is labelled in micrometres and fixed to 0 through 32759, and its title
        // matches the graph name used when the distance data is added.
        ChartAxisConfig valueAxisConfig = new("Distance out (scaled)", Unit.Micrometer, 0, 32759);
        ChartTitle title = new("Distance over Time as Input of SSC 1");
        _distanceValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(title, valueAxisConfig, CreateChartSettingSelector((Enum)ChartKeys.Distance)));
    }

    #endregion
}

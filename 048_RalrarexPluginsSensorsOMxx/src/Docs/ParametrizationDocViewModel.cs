/*
 * Builds the parametrization document for the OMxx device page, made of a distance-over-time chart
 * and a stationary line-signal chart. InitializeDeviceDocComponents creates both charts and stores
 * them in the two chart fields. The graph and slider overrides then add signals, state bands and
 * parameter sliders to those fields, so initialization must run before them. The axis limits of
 * both charts come from the same near-range parameter limiter, so the two distance axes span the
 * same range.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using System.Collections.Generic;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.OMxx.Docs;
public class ParametrizationDocViewModel : DeviceDocBaseViewModel<OMxxDeviceModelBase>
{
    private readonly IChartAreaFactory _chartAreaFactory;
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

    /// <summary>
    /// Both chart fields are null until InitializeDeviceDocComponents has run; the graph and slider
    /// overrides dereference them without checks.
    /// </summary>
    private IStationaryChartAreaViewModel _lineSignalChart;
    private ILineOverTimeChartAreaViewModel _distanceChart;

    public ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
        _helpTipServiceAllocator = helpTipServiceAllocator;
        // The title comes from the shared DocTitles constants rather than being built per device.
        DisplayName = DocTitles.Parametrization;
    }

    /// <inheritdoc/>
    public override int SortingIndex => 1;

    /// <inheritdoc/>
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // The fully qualified type limits this document to the DevicePage of the OMxx plugin;
        // other items, including null, yield false.
        return item is Ralrarex.Plugins.Sensors.OMxx.Pages.DevicePage;
    }

    /// <inheritdoc/>
    protected override void InitializeDeviceDocComponents()
    {
        InitializeDistanceChart();
        // The distance chart is created first, but both charts must exist before the slider
        // override runs, because it adds sliders to each.
        InitializeLineSignalChart();
    }

    /// <inheritdoc/>
    protected override void AddValueOverTimeGraphsToCharts()
    {
        // The live distance signal is wrapped in a numeric over-time source and drawn as the
        // single value graph of the distance chart.
        var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<DistanceValueSignal>());
        _distanceChart.AddGraph("Distance", dataSource, SignalColors.OverTimeValueColor);
    }

    /// <inheritdoc/>
    protected override void AddStateOverTimeGraphsToCharts()
    {
        // Each state pairs a label and colour with a binary signal value: 0 shows as Ok and 1 as
        // Critical signal.
        var qualityStateOverTimeGraphStates = new List<StateOverTimeGraphState>
        {
            new("Ok", SignalColors.OkColor,0),
            new("Critical signal", SignalColors.AlertColor, 1),

        };

        var dataSourceQualityState = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<QualityBitStateSignal>());
        _distanceChart.AddStateGraph("Quality", dataSourceQualityState, qualityStateOverTimeGraphStates, true);

        var sscStateOverTimeGraphStates = new List<StateOverTimeGraphState>
        {
            new("Off", SignalColors.InActiveColor, 0),
            new("On", SignalColors.ActiveColor, 1),
        };

        // The switching output state of SSC1 is shown as a second state graph with its own Off/On
        // colour mapping, using value 0 for Off and 1 for On.
        var dataSourceSwitchingOutput = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc1StateSignal>());
        _distanceChart.AddStateGraph("Switching output", dataSourceSwitchingOutput, sscStateOverTimeGraphStates, false);
    }

    /// <inheritdoc/>
    protected override void AddChartSlidersToCharts()
    {
        // In window monitoring mode the same set point 1 that drives the single switch point becomes
        // the upper (far) slider, and set point 2 the lower (near) one. Both sliders therefore
        // edit one shared parameter, and only the switch-mode visibility conditions keep them from
        // showing at the same time.
        var nearFarLimitRangeSliderConfig = new ChartRangeSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            TitleLowerSlider = "Near point",
            TitleUpperSlider = "Far point",
            IsBackgroundInsideFilled = true,
            ParameterLowerSlider = DeviceModel.GetParameter<Ssc1SetPoint2FloatParameter>(),
            ParameterUpperSlider = DeviceModel.GetParameter<Ssc1SetPoint1FloatParameter>(),
            VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<Ssc1SwitchModeParameter>(), SscSwitchModeParameterBase.States.WindowMonitoring)
        };

        // This single slider edits set point 1 and is shown only while the switch mode is
        // DistanceMeasurement.
        var switchPointSliderConfig = new ChartSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            Title = "Switch point",
            Parameter = DeviceModel.GetParameter<Ssc1SetPoint1FloatParameter>(),
            VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<Ssc1SwitchModeParameter>(), SscSwitchModeParameterBase.States.DistanceMeasurement)
        };

        // The variable lowerSlider holds the single switch-point slider and upperSlider the
        // near/far range slider; both are added to the distance chart.
        var lowerSlider = _distanceChart.AddSlider(switchPointSliderConfig);

        var upperSlider = _distanceChart.AddRangeSlider(nearFarLimitRangeSliderConfig);

        var polarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>();
        // Band shading follows SSC1 polarity: the first state passed is Normal and the second
        // Inverted, switching which of the inner and outer bands of the window is shown.
        upperSlider.BindInnerOuterBandVisibilityToParameter(polarityParameter, PolarityParameterBase.States.Normal, PolarityParameterBase.States.Inverted);

        // For the single switch point, polarity instead switches between the band below and the
        // band above the point.
        lowerSlider.BindLowerUpperBandVisibilityToParameter(polarityParameter, PolarityParameterBase.States.Normal, PolarityParameterBase.States.Inverted);

        //Near and far limit range slider
        var nearFarLimitRangeSliderConfigParam = new ChartRangeSliderConfig()
        {
            Orientation = SliderOrientation.Vertical,
            IsBackgroundInsideFilled = true,
            IsBackgroundOutsideFilled = false,
            ParameterLowerSlider = DeviceModel.GetParameter<NearRangeParameter>(),
            ParameterUpperSlider = DeviceModel.GetParameter<FarRangeParameter>(),
            TitleLowerSlider = "Near limit",
            TitleUpperSlider = "Far limit"
        };

        // The vertical range slider on the line-signal chart edits the near and far range
        // parameters. Near range is its lower handle and far range its upper one, with only the
        // band between them filled.
        _lineSignalChart.AddRangeSlider(nearFarLimitRangeSliderConfigParam);
    }

    private void InitializeDistanceChart()
    {
        // The zero position parameter later shifts the Y axis of the distance chart.
        var zeroPosparameter = DeviceModel.GetParameter<ZeroPositionParameter>();

        var distanceRange = DeviceModel.GetParameter<INearRangeParameter>();
        // The Y-axis limits are read once from the near-range limiter at creation, so later
        // changes to that limiter do not move the axis.
        var axisY = new ChartAxisConfig("Distance", Unit.Millimeter, distanceRange.Limiter.Min, distanceRange.Limiter.Max);

        var chartTitle = new ChartTitle("Distance over Time");
        // The key links the chart title to its help tip entry.
        _helpTipServiceAllocator.Assign(chartTitle, "OMxx.DistanceOverTime");

        // AddDeviceDocComponent returns the created chart, which is kept so later overrides can
        // add graphs and sliders to it.
        _distanceChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, axisY, CreateChartSettingSelector(ChartKeys.Distance)));

        // The Y-axis offset follows the zero position parameter, bound with a factor of 0.001f.
        _distanceChart.BindAxisYOffsetToParameter(zeroPosparameter, 0.001f);
        // Y-axis ticks use a fixed equidistant layout instead of automatic tick placement.
        _distanceChart.ManualAxisTickConfigAxisY = new EquidistantAxisTickConfig(6);
    }

    private void InitializeLineSignalChart()
    {
        var distanceRange = DeviceModel.GetParameter<INearRangeParameter>();
        // The X axis uses the same near-range limiter as the distance chart's Y axis, so both
        // charts cover the same distance span.
        var axisX = new ChartAxisConfig("Distance", Unit.Millimeter, distanceRange.Limiter.Min, distanceRange.Limiter.Max);
        var axisY = new ChartAxisConfig("Intensity", Unit.Percentage, 0, 100);

        var chartTitle = new ChartTitle("Line Signal");

        // Points are produced from the device's line profile blob by passing the device model's
        // ConvertDataToPoints method as the conversion.
        var lineSignalDataSource = new BlobLineDataSource(DeviceModel.LineProfileBlob, DeviceModel.ConvertDataToPoints);

        _helpTipServiceAllocator.Assign(chartTitle, "OMxx.LineSignal");
        _lineSignalChart = AddDeviceDocComponent(_chartAreaFactory.CreateStationaryChartAreaViewModel(chartTitle, axisX, axisY, CreateChartSettingSelector(ChartKeys.LineSignal)));

        _lineSignalChart.AddLineGraph("Line signal", lineSignalDataSource, SignalColors.StationaryValueColor);
        _lineSignalChart.ManualAxisTickConfigAxisX = new EquidistantAxisTickConfig(6);
    }
}

/// <summary>
/// Keys passed to CreateChartSettingSelector; only LineSignal and Distance are used in this
/// document.
/// </summary>
public enum ChartKeys
{
    LineSignal,
    Distance,
    ExposureReserveResettableHistogram,
    DistanceResettableHistogram
}

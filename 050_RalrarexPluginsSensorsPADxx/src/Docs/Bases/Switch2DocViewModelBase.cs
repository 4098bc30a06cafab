/*
 * Builds the document view for the second switch of a PADxx device. It shows a binary chart of the
 * switch state and a line chart of the accumulated value, with a slider for the SSC2 set point 1
 * parameter. InitializeDeviceDocComponents must create both charts before the slider and graph
 * overrides use them, because those overrides dereference the chart fields with the null-forgiving
 * operator. IsMonitoringDoc selects between the monitoring and parametrization containers.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Accumulated;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PADxx.Docs.Bases;

public abstract class Switch2DocViewModelBase : DeviceDocBaseViewModel<IPADxxDeviceModel>
{
    private readonly IChartAreaFactory _chartAreaFactory;
    private ILineOverTimeChartAreaViewModel? _accumulatedValueChart;
    private IBinaryLineOverTimeChartAreaViewModel? _binaryChart;
    /// <summary>
    /// False by default. A derived class sets it to make the doc a monitoring view, which also
    /// makes the slider read-only.
    /// </summary>
    protected bool IsMonitoringDoc;

    protected Switch2DocViewModelBase(IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
        DisplayName = DocTitles.Switch2;
    }

    /// <summary>
    /// Returns 1, where the Switch 1 document returns 0.
    /// </summary>
    public override int SortingIndex => 1;

    /// <summary>
    /// With the flag unset this returns true only for the switches parametrization tab. When it is
    /// set, it returns true only for the monitoring tab.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => IsMonitoringDoc
        ? item is Monitoring.SubDocs.Switches.SwitchesMonitoringTabbedDocViewModel
        : item is Parametrization.SubDocs.Switches.SwitchesParametrizationTabbedDocViewModel;

    protected override void InitializeDeviceDocComponents()
    {
        // Charts are built first so the `as` casts below pass real instances for the reciprocal
        // time-control binding.
        InitializeBinaryChart();
        InitializeAccumulatedValueChart();
        ChartUtils.BindFunctionOfTimeControlsReciprocal
        (
            _binaryChart as IHaveTimeControls,
            _accumulatedValueChart as IHaveTimeControls,
            TimeControls.XAxisMaxRange | TimeControls.XAxisMaxRange
        );
    }

    protected override void AddChartSlidersToCharts()
    {
        // The parameter comes from the device model and supplies both the slider's value and its
        // title.
        var ssc2Setpoint1Parameter = DeviceModel.GetParameter<ISsc2SetPoint1Parameter>();
        ChartSliderConfig chartSliderConfig = new()
        {
            Orientation = SliderOrientation.Vertical,
            Color = SignalColors.SliderColor,
            Parameter = ssc2Setpoint1Parameter,
            Title = ssc2Setpoint1Parameter.Title,
            IsReadOnly = IsMonitoringDoc
        };
        // Throws if called before InitializeDeviceDocComponents has assigned the chart.
        _accumulatedValueChart!.AddSlider(chartSliderConfig);
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        base.AddValueOverTimeGraphsToCharts();
        // Reads the second switch's accumulated-value signal, even though the variable name
        // mentions sw1.
        NumericSignalOverTimeDataSource sw1AccumulatedDataSource = new(DeviceModel.GetSignal<IAccumulatedSw2ValueSignal>());
        _accumulatedValueChart!.AddGraph("Accumulated value", sw1AccumulatedDataSource, SignalColors.OverTimeValueColor);

        BinaryOverTimeSignalDataSource sscStateDataSource = new(DeviceModel.GetSignal<ISsc2StateSignal>(), false);
        _binaryChart!.SetGraph("Switch 2", sscStateDataSource, SignalColors.AlertColor);
    }

    private void InitializeAccumulatedValueChart()
    {
        // Same fixed axis as Switch 1: -2000 to 11000, unitless.
        ChartAxisConfig chartAxisConfig = new("Accumulated value", Unit.None, -2000, 11000);
        ChartTitle chartTitle = new("Accumulated Value of Switch 2 over Time");
        // Reuses the AccumulatedValue settings key that the Switch 1 accumulated chart also uses.
        _accumulatedValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle,
            chartAxisConfig,
            CreateChartSettingSelector(ChartKeys.AccumulatedValue)));
    }

    private void InitializeBinaryChart()
    {
        ChartTitle binaryChartTitle = new("Switch 2 State over Time");
        // The binary chart gets the Switch2Binary key, so its settings stay separate from the
        // Switch 1 binary chart.
        _binaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(binaryChartTitle,
            CreateChartSettingSelector(ChartKeys.Switch2Binary)));
    }
}

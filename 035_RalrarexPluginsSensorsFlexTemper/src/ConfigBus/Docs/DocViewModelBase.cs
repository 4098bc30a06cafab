/*
 * Shows a single line-over-time chart on a device document for whichever measurement an attached
 * ISelectMeasurement selector has chosen. Attach subscribes to selection changes and records the
 * current choice. Every change then runs UpdateActiveCharts, which under a lock tears down the
 * document's components and rebuilds them. InitializeDeviceDocComponents creates the chart for
 * _activeChart first, and AddValueOverTimeGraphsToCharts then feeds that chart from the matching
 * device signal. The temperature chart also follows the unit parameter, so its Y axis unit changes
 * with it.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Pages;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Signals;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Enum = System.Enum;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs;

public abstract class DocViewModelBase : DeviceDocBaseViewModel<FlexTopConfigBusDeviceModel>,
    IGroupAware<ISelectMeasurement>
{
    /// <summary>
    /// Serialises rebuilds so the dispose, create and add sequence triggered by Attach and by
    /// selection events never interleaves on the shared chart fields.
    /// </summary>
    private readonly object _chartInstancesLock = new();
    private readonly IChartAreaFactory _chartAreaFactory;

    /// <summary>
    /// Holds the selected measurement. While it is null, both switches below match no case, so no
    /// chart or graph is added.
    /// </summary>
    private Enum? _activeChart;

    /// <summary>
    /// Holds one chart per measurement. A rebuild assigns only the field matching _activeChart; the
    /// others keep whatever they last held.
    /// </summary>
    private ILineOverTimeChartAreaViewModel? _currentChart;
    private ILineOverTimeChartAreaViewModel? _mVChart;
    private ILineOverTimeChartAreaViewModel? _ohmChart;
    private ILineOverTimeChartAreaViewModel? _rangeChart;

    private ILineOverTimeChartAreaViewModel? _temperatureChart;

    /// <summary>
    /// Fetched each time the temperature chart is built. Its value-changed handler pushes the unit
    /// onto that chart's Y axis.
    /// </summary>
    private IFlexTemperatureUnitParameter? _temperatureUnitParam;

    protected DocViewModelBase(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory
    ) : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
    }


    /// <summary>
    /// Rebuilds immediately after subscribing, so the document matches the selector's current
    /// choice without waiting for the first change event.
    /// </summary>
    public void Attach(ISelectMeasurement instance)
    {
        instance.MeasurementSelectionChanged += Instance_MeasurementSelectionChanged;
        _activeChart = instance.GetActiveMeasurement();
        UpdateActiveCharts();
    }

    /// <summary>
    /// Only unsubscribes; the charts stay as they were last built.
    /// </summary>
    public void Detach(ISelectMeasurement? instance)
    {
        if (instance != null) instance.MeasurementSelectionChanged -= Instance_MeasurementSelectionChanged;
    }

    /// <summary>
    /// Removes the unit handler before base disposal so the parameter no longer calls back into
    /// this view model.
    /// </summary>
    public override void Dispose()
    {
        _temperatureUnitParam.UnsubscribeValueChanged(TemperatureUnitParam_ValueChanged);
        base.Dispose();
    }

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is DevicePage;
    }

    /// <summary>
    /// Each MeasurementStates case here pairs with a case in AddValueOverTimeGraphsToCharts, which
    /// dereferences the chart field set here. A new measurement therefore needs a case in both
    /// switches, and this method must run first.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
        switch (_activeChart)
        {
            case MeasurementStates.Current:
                InitializeCurrentChart();
                break;
            case MeasurementStates.Temperature:
                InitializeTemperatureChart();
                break;
            case MeasurementStates.Range:
                InitializeRangeChart();
                break;
            case MeasurementStates.Mv:
                InitializeMvChart();
                break;
            case MeasurementStates.Ohm:
                InitializeResistanceChart();
                break;
        }
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        switch (_activeChart)
        {
            case MeasurementStates.Current:
                AddSourceToCurrentChart();
                break;
            case MeasurementStates.Temperature:
                AddSourceToTemperatureChart();
                break;
            case MeasurementStates.Range:
                AddSourceToRangeChart();
                break;
            case MeasurementStates.Mv:
                AddSourceToMvChart();
                break;
            case MeasurementStates.Ohm:
                AddSourceToResistanceChart();
                break;
        }
    }

    private void InitializeCurrentChart()
    {
        var chartTitle = new ChartTitle("Current over Time");
        // The Y axis is set to milliamperes over 0 to 23.
        var chartConfig = new ChartAxisConfig("Current over Time", Unit.Milliampere, 0, 23);

        _currentChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                chartTitle,
                chartConfig,
                CreateChartSettingSelector(ChartKeys.Current)
            )
        );
    }

    private void InitializeTemperatureChart()
    {
        // Unsubscribing the previously fetched parameter first keeps repeated temperature rebuilds
        // from stacking handlers.
        _temperatureUnitParam.UnsubscribeValueChanged(TemperatureUnitParam_ValueChanged);
        _temperatureUnitParam = DeviceModel.GetParameter<IFlexTemperatureUnitParameter>();
        _temperatureUnitParam.SubscribeValueChanged(TemperatureUnitParam_ValueChanged);
        var chartTitle = new ChartTitle("Temperature over Time");
        // The axis range -50 to 250 is fixed, while the unit is whatever the parameter holds when
        // the chart is built.
        var chartConfig = new ChartAxisConfig(
            "Temperature over Time",
            _temperatureUnitParam.Unit,
            -50,
            250
        );

        _temperatureChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                chartTitle,
                chartConfig,
                CreateChartSettingSelector(ChartKeys.Temperature)
            )
        );
    }
    
    /// <summary>
    /// Only the Y axis unit is updated when the unit changes; the range set at creation stays as it
    /// is.
    /// </summary>
    private void TemperatureUnitParam_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
    {
        _temperatureChart!.AxisYUnit = _temperatureUnitParam!.Unit;
    }

    private void InitializeRangeChart()
    {
        var chartTitle = new ChartTitle("% of range over Time");
        // The percentage axis spans 0 to 30000, the same span the mV and resistance charts use.
        var chartConfig = new ChartAxisConfig("% of range over Time", Unit.Percentage, 0, 30000);

        _rangeChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                chartTitle,
                chartConfig,
                CreateChartSettingSelector(ChartKeys.Range)
            )
        );
    }

    private void InitializeMvChart()
    {
        var chartTitle = new ChartTitle("mV over Time");
        var chartConfig = new ChartAxisConfig("mV over Time", Unit.Millivolt, 0, 30000);

        _mVChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                chartTitle,
                chartConfig,
                CreateChartSettingSelector(ChartKeys.Mv)
            )
        );
    }

    private void InitializeResistanceChart()
    {
        var chartTitle = new ChartTitle("Resistance over Time");
        var chartConfig = new ChartAxisConfig("Resistance over Time", Unit.Ohm, 0, 30000);

        _ohmChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                chartTitle,
                chartConfig,
                CreateChartSettingSelector(ChartKeys.Ohm)
            )
        );
    }

    /// <summary>
    /// Each AddSource method wraps one device signal in a NumericSignalOverTimeDataSource. It adds
    /// that source as the only value graph, in the shared over-time colour, to the chart its
    /// Initialize counterpart just created.
    /// </summary>
    private void AddSourceToCurrentChart()
    {
        var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<MeasurementCurrentSignal>());
        _currentChart!.AddGraph("Current over Time", dataSource, SignalColors.OverTimeValueColor);
    }

    private void AddSourceToTemperatureChart()
    {
        var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<MeasurementTemperatureSignal>());
        _temperatureChart!.AddGraph("Temperature over Time", dataSource, SignalColors.OverTimeValueColor);
    }

    private void AddSourceToRangeChart()
    {
        var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<MeasurementPercentageSignal>());
        _rangeChart!.AddGraph("% of range over Time", dataSource, SignalColors.OverTimeValueColor);
    }

    private void AddSourceToMvChart()
    {
        var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<MeasurementMvSignal>());
        _mVChart!.AddGraph("mV over Time", dataSource, SignalColors.OverTimeValueColor);
    }

    private void AddSourceToResistanceChart()
    {
        var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<MeasurementOhmSignal>());
        _ohmChart!.AddGraph("Resistance over Time", dataSource, SignalColors.OverTimeValueColor);
    }


    private void Instance_MeasurementSelectionChanged(object? sender, EventArgs e)
    {
        // Events from senders that are not ISelectMeasurement are ignored, leaving the current
        // charts in place.
        if (sender is not ISelectMeasurement selector) return;
        _activeChart = selector.GetActiveMeasurement();
        UpdateActiveCharts();
    }

    /// <summary>
    /// Rebuilds in a fixed order: existing components are disposed, the active chart is created,
    /// and its value graph is added. State graphs and sliders come next, and the content is
    /// activated last. The add steps need the chart from the create step.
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
            ActivateContent();
        }
    }
}

/*
 * Builds the device-temperature condition-monitoring sub-doc, which nests under the
 * condition-monitoring tab and holds three charts: a binary monitoring-state trace, a
 * temperature-over-time line chart and a lifetime temperature histogram.
 * InitializeDeviceDocComponents caches the unit parameter and creates the charts into fields. The
 * graph and slider overrides then fill those charts, so they expect the fields to be set already.
 * While the content is active, any change of temperature unit forces a fresh reading and clears
 * the over-time chart, so old-unit points are not plotted beside new ones. The two over-time
 * charts share linked time controls.
 */
using System;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using EventHandler = System.EventHandler;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.ConditionMonitoring.SubDocs;

public class DeviceTemperatureCmDocViewModel : DeviceDocBaseViewModel<EBxxxDeviceModelBase>, IDependOnItemAndModel
{
    /// <summary>
    /// Used only by the chart-creating methods that InitializeDeviceDocComponents calls.
    /// </summary>
    private readonly IChartAreaFactory _chartAreaFactory;

    private IBinaryLineOverTimeChartAreaViewModel _temperatureMonitoringStateChart;
    private ILineOverTimeChartAreaViewModel _temperatureOverTimeChart;
    /// <summary>
    /// Cached by InitializeEssentialParameters and null until then; while it is null,
    /// ActivateContent skips the unit-change subscription.
    /// </summary>
    private ITemperatureUnitParameter _temperatureUnitParameter;

    public DeviceTemperatureCmDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
    }

    public override int SortingIndex => 3;

    public override string DisplayName => DocTitles.DeviceTemperature;

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // Offered only under the condition-monitoring tab, for an IO-Link sensor whose device
        // model has the device-temperature addition. A missing device model makes the
        // null-conditional comparison false rather than throwing.
        return item is CmTabbedDocViewModel && itemModel is IIoLinkSensor ioLinkSensor && GetDeviceModelFor(ioLinkSensor)?.HasAddition<DeviceTemperatureCmAddition>() == true;
    }

    protected override void ActivateContent()
    {
        base.ActivateContent();
        // Covers activation before the parameter was cached; subscribing through a null reference
        // would throw.
        if (_temperatureUnitParameter != null)
        {
            _temperatureUnitParameter.ValueChanged += TemperatureUnitParameter_ValueChanged;
            // Clears the chart on every activation, because unit changes made while the doc was
            // inactive were not heard by the handler.
            ResetDataOnTemperatureOverTimeChart();
        }
    }

    protected override void DeactivateContent()
    {
        base.DeactivateContent();
        // Undoes the subscription made in ActivateContent, so an inactive doc no longer reacts to
        // unit changes. The null-conditional covers deactivation before the parameter was cached.
        _temperatureUnitParameter?.UnsubscribeValueChanged(TemperatureUnitParameter_ValueChanged);
    }

    /// <summary>
    /// Order matters. The unit parameter is cached first, and both over-time charts must exist
    /// before the last step links their time controls.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
        InitializeEssentialParameters();
        AddTemperatureMonitoringStateOverTimeChart();
        AddTemperatureOverTimeChart();
        AddTemperatureHistogram();
        // Links the time controls of the two over-time charts in both directions, so they move
        // together.
        ChartUtils.BindFunctionOfTimeControlsReciprocal(_temperatureOverTimeChart as IHaveTimeControls, _temperatureMonitoringStateChart as IHaveTimeControls);
    }

    /// <summary>
    /// Reads the chart fields set by InitializeDeviceDocComponents, so that method has to run
    /// first.
    /// </summary>
    protected override void AddValueOverTimeGraphsToCharts()
    {
        AddTemperatureGraphToChart();
        AddTemperatureMonitoringStateGraphToChart();
    }

    protected override void AddChartSlidersToCharts()
    {
        // Adds a vertical slider pair bound to the min and max temperature settings, with the
        // background outside the two limits filled.
        _temperatureOverTimeChart.AddRangeSlider(new ChartRangeSliderConfig
        {
            Orientation = SliderOrientation.Vertical,
            ParameterLowerSlider = DeviceModel.GetParameter<IMinTemperatureSettingsParameter>(),
            ParameterUpperSlider = DeviceModel.GetParameter<IMaxTemperatureSettingsParameter>(),
            IsBackgroundOutsideFilled = true
        });
    }

    private void InitializeEssentialParameters()
    {
        _temperatureUnitParameter = DeviceModel.GetParameter<ITemperatureUnitParameter>();
    }

    private void AddTemperatureHistogram()
    {
        var chartTitle = new ChartTitle("Device Temperature Histogram");
        var histogramParameterSet = DeviceModel.GetHistogramParameterSet<IDeviceTemperatureLifetimeHistogramParameterSet>();
        // Places the X-axis ticks centred on the histogram bars.
        const HistogramAxisXTickPosition axisXTickPosition = HistogramAxisXTickPosition.CenteredOnBars;
        var chartSettingSelector = CreateChartSettingSelector(ChartKeys.TemperatureHistogram);
        var temperatureHistogram = AddDeviceDocComponent(_chartAreaFactory.CreateHistogramChartAreaViewModel(histogramParameterSet, axisXTickPosition, chartTitle: chartTitle, chartSettingSelector: chartSettingSelector));

        // The visible X range follows the lifetime-range start and end parameters, and the X unit
        // follows the temperature unit.
        temperatureHistogram.BindAxisXRangeToParameters(
            DeviceModel.GetParameter<IHistogramTemperatureLifeTimeRangeStartParameter>(),
            DeviceModel.GetParameter<IHistogramTemperatureLifeTimeRangeEndParameter>());
        temperatureHistogram.BindAxisXUnitToParameter(DeviceModel.GetParameter<ITemperatureUnitParameter>());
    }

    private void AddTemperatureOverTimeChart()
    {
        var chartTitle = new ChartTitle("Device Temperature over Time");
        // The Y axis is configured from the temperature parameter itself; its unit is then bound
        // to the unit parameter.
        var axisYConfig = new ChartAxisConfig(DeviceModel.GetParameter<IDeviceTemperatureParameter>());
        _temperatureOverTimeChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, axisYConfig, CreateChartSettingSelector(ChartKeys.Temperature)));

        _temperatureOverTimeChart.BindAxisYUnitToParameter(DeviceModel.GetParameter<ITemperatureUnitParameter>());
        SetInitialMaxXRangeTo10Min(_temperatureOverTimeChart);
        // Sets a fixed initial Y window of 0 to 120 by code.
        _temperatureOverTimeChart.SetAxisYRangeByCode(0, 120);
    }

    private void AddTemperatureMonitoringStateOverTimeChart()
    {
        var chartTitle = new ChartTitle("Device Temperature Monitoring State over Time");
        // Creates the binary chart empty; its one graph is set later by
        // AddTemperatureMonitoringStateGraphToChart.
        _temperatureMonitoringStateChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitle, CreateChartSettingSelector(ChartKeys.TemperatureMonitoringBinary)));
        SetInitialMaxXRangeTo10Min(_temperatureMonitoringStateChart);
    }

    private void AddTemperatureGraphToChart()
    {
        var deviceTemperatureParameter = DeviceModel.GetParameter<IDeviceTemperatureParameter>();
        var temperatureDataSource = new NumericOverTimeParameterDataSource(deviceTemperatureParameter);
        // Plots the device temperature parameter over time under that parameter's own title.
        _temperatureOverTimeChart.AddGraph(deviceTemperatureParameter.Title, temperatureDataSource, SignalColors.OverTimeValueColor);
    }

    private void AddTemperatureMonitoringStateGraphToChart()
    {
        var monitoringStateParameter = DeviceModel.GetParameter<ITemperatureMonitoringStateParameter>();
        // IsMonitoringAlertState decides which states the binary source treats as the alert level.
        var monitoringStateDataSource = new BinaryOverTimeParameterDataSource(monitoringStateParameter, IsMonitoringAlertState);
        _temperatureMonitoringStateChart.SetGraph(monitoringStateParameter.Title, monitoringStateDataSource, SignalColors.AlertColor);
    }

    /// <summary>
    /// Returns true only for States.Triggered. Any other state, or a value of a different enum
    /// type, gives false even when its number matches, because the type test comes first.
    /// </summary>
    private static bool IsMonitoringAlertState(Enum activeState)
    {
        return activeState is TemperatureMonitoringStateParameter.States states && states == TemperatureMonitoringStateParameter.States.Triggered;
    }

    private void ResetDataOnTemperatureOverTimeChart()
    {
        // Requests a fresh temperature reading and then empties the chart, so plotted data no
        // longer spans two units.
        DeviceModel.GetParameter<IDeviceTemperatureParameter>().ForceUpdate();
        _temperatureOverTimeChart.ResetData();
    }

    private void TemperatureUnitParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
        // Any unit change resets the chart, whatever the new value is.
        ResetDataOnTemperatureOverTimeChart();
    }

    /// <summary>
    /// Sets the X axis to 0 to 600, which is ten minutes if the axis counts seconds; both over-time
    /// charts use it.
    /// </summary>
    private static void SetInitialMaxXRangeTo10Min(IHavePrimaryAxisXBasicFunctions chartWithAxisXBasicFunctions)
    {
        chartWithAxisXBasicFunctions.SetAxisXRangeByCode(0, 600);
    }
}

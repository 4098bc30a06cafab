/*
 * Builds a diagnosis document for device pages that shows a chart of the physical input signal
 * over time and a detailed device status panel. InitializeDeviceDocComponents creates both
 * components and keeps the chart in a field. AddValueOverTimeGraphsToCharts later clears that
 * chart and feeds it a graph from the device model's physical input signal parameter, so it
 * depends on initialization having run first.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus;
using static Ralrarex.Visuals.SensorPlugin.SignalColors;
using Ralrarex.Plugins.Sensors.SELTETOR.Pages;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs;

public sealed class DiagnosisDocViewModel : DeviceDocBaseViewModel<IDABDeviceModel> {
    private readonly IChartAreaFactory _chartAreaFactory;
    /// <summary>
    /// Starts as null! and is assigned only in InitializeDeviceDocComponents;
    /// AddValueOverTimeGraphsToCharts dereferences it without a check.
    /// </summary>
    private ILineOverTimeChartAreaViewModel _physicalInputSignalChart = null!;


    public DiagnosisDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager) {
        _chartAreaFactory = chartAreaFactory;
        DisplayName = DocTitles.Diagnosis;
    }


    public override int SortingIndex => 3;


    /// <summary>
    /// Only DevicePage items match; every other item type yields false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) =>
        item is DevicePage;


    protected override void InitializeDeviceDocComponents() {
        // The Y axis range is fixed at -3.8 to 3.8 volts and does not adapt to the data.
        var physicalInputSignalYAchsConfig = new ChartAxisConfig("Physical input signal", Unit.Volt, -3.8, 3.8);
        var physicalInputSignalChartTitle = new ChartTitle("Physical Input Signal over Time ");

        // The return value of AddDeviceDocComponent is kept so graphs can be attached to this
        // chart later. Its chart settings are looked up under ChartKeys.PhysicalInputSignal.
        _physicalInputSignalChart = AddDeviceDocComponent(
            _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                physicalInputSignalChartTitle,
                physicalInputSignalYAchsConfig,
                CreateChartSettingSelector(ChartKeys.PhysicalInputSignal)));

        AddDeviceDocComponent(
            new DetailedDeviceStatusViewModel(
                DeviceModel.GetParameter<IDetailedDeviceStateParameter>()));
    }


    protected override void AddValueOverTimeGraphsToCharts() {
        // Clearing first keeps repeated calls from stacking duplicate graphs on the same chart.
        _physicalInputSignalChart.ClearGraphs();
        // The data source wraps the parameter from the DeviceModel current at call time.
        var physicalInputSignalDataSource = new NumericOverTimeParameterDataSource(DeviceModel.GetParameter<IPhysicalInputSignalParameter>());
        _physicalInputSignalChart.AddGraph("Physical input signal", physicalInputSignalDataSource, OverTimeValueColor);
    }
}

/*
 * Builds the device document's only content, a pressure-over-time line chart fed by the pressure
 * measurement signal. The base class calls InitializeDeviceDocComponents, which creates the chart
 * through the injected factory, binds the Y axis unit to the pressure unit parameter and the Y
 * range to the calculated low and high range parameters, and then activates the content. Until
 * that call, the chart field holds no chart.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Pages;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Signals;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using static Ralrarex.Visuals.SensorPlugin.SignalColors;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Docs;

public abstract class DocViewModelBase : DeviceDocBaseViewModel<PbsnDeviceModel>
{
    private readonly IChartAreaFactory _chartAreaFactory;

    private ILineOverTimeChartAreaViewModel _pressureChart = null!;

    protected DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager) => _chartAreaFactory = chartAreaFactory;

    /// <summary>
    /// The document is offered only for device pages; any other associable item is rejected.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;

    protected override void InitializeDeviceDocComponents()
    {
        SetupChart();
    }

    private void SetupChart()
    {
        _pressureChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
            new ChartTitle("Pressure over Time"),
            new ChartAxisConfig("Pressure", Unit.Pascal)));

        // The axis starts with Pascal from its config, and this binding lets the pressure unit
        // parameter set the Y unit.
        _pressureChart.BindAxisYUnitToParameter(DeviceModel.GetParameter<PressureUnitParameter>());
        _pressureChart.BindAxisYRangeToParameters(DeviceModel.GetParameter<CalculatedLowPressureRangeParameter>(),
            DeviceModel.GetParameter<CalculatedHighPressureRangeParameter>(), 1.0f);

        var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<PressureMeasurementValueSignal>());
        _pressureChart.AddGraph("Pressure", dataSource, OverTimeValueColor);

        // Auto scale is switched on after the range binding, once the graph exists.
        _pressureChart.AutoScaleYIsActive = true;
        // Content is activated last, so it is shown only once the chart, bindings and graph are in
        // place.
        ActivateContent();
    }
}

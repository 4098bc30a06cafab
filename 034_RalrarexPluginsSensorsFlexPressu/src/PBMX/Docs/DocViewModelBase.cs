/*
 * Base view model for the PBMX device document, which plots pressure and temperature over time on
 * two line charts. SetupRelevantParameterCollection gathers the unit and range parameters that
 * those charts bind to. InitializeDeviceDocComponents sets the pending-changes text and then
 * builds both charts through SetupChart, which activates the content once they are added. Each
 * chart's Y-axis unit and range are bound to device parameters. The two temperature range types
 * are aliases for types in the PFMH parameters namespace and are looked up in the PBMX device
 * model like the rest.
 */
using System.Collections.Generic;
using MoreLinq.Extensions;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Pages;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Signals;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources;
using Ralrarex.Visuals.SensorPlugin;
using Autofac;
using TemperatureMaxParameter = Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.TemperatureRangeMaxFloatParameter;
using TemperatureMinParameter = Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.TemperatureRangeMinFloatParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Docs;

public abstract class DocViewModelBase : ShowWhenAllReadDocBaseViewModel<PbmxDeviceModel>
{
    /// <summary>
    /// Supplied by the constructor and used only in SetupChart to create both chart view models.
    /// </summary>
    private readonly IChartAreaFactory _chartAreaFactory;

    /// <summary>
    /// Set in SetupChart from the return value of AddDeviceDocComponent, so each field refers to
    /// the same component that was added to the doc.
    /// </summary>
    private ILineOverTimeChartAreaViewModel _pressureChart;
    private ILineOverTimeChartAreaViewModel _temperatureChart;

    protected DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
    }

    /// <summary>
    /// Only DevicePage items match; any other item, including null, gives false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is DevicePage;
    }

    protected override void SetupRelevantParameterCollection()
    {
        // These six parameters are exactly the ones SetupChart binds the two Y-axis units and
        // ranges to, so the list mirrors those bindings.
        var parameters = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<PressureUnitParameter>(),
            DeviceModel.GetParameter<NominalLowPressureCalculatedParameter>(),
            DeviceModel.GetParameter<NominalHighPressureCalculatedParameter>(),
            DeviceModel.GetParameter<TemperatureUnitParameter>(),
            DeviceModel.GetParameter<TemperatureMinParameter>(),
            DeviceModel.GetParameter<TemperatureMaxParameter>()
        };

        _parameterCollection = new ParameterCollection(parameters);
    }

    protected override string GetAdditionalBusyIndicatorText() => "Loading parameters";

    protected override void InitializeDeviceDocComponents()
    {
        // The change count is hidden, and a note warns that plotted values may not match edits
        // that have not been written yet.
        PendingChangesViewModel.ShowPendingChangeCount = false;
        PendingChangesViewModel.AdditionalText = "Measurement values might be wrong until pending changes are written!";

        SetupChart();
    }

    private void SetupChart()
    {
        // The -500 to 500 bar axis is only the starting configuration; the calls below rebind its
        // unit and range to device parameters.
        _pressureChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
            new ChartTitle("Pressure over Time"),
            new ChartAxisConfig("Pressure", Unit.Bar, -500, 500)));

        _pressureChart.BindAxisYUnitToParameter(DeviceModel.GetParameter<PressureUnitParameter>());

        _pressureChart.BindAxisYRangeToParameters(
            DeviceModel.GetParameter<NominalLowPressureCalculatedParameter>(),
            DeviceModel.GetParameter<NominalHighPressureCalculatedParameter>(),
            1f);

        // Auto-scaling is switched on after the unit and range are bound, and before the graph is
        // added.
        _pressureChart.AutoScaleYIsActive = true;
        _pressureChart.AddGraph("Pressure", new NumericSignalOverTimeDataSource(
            DeviceModel.GetSignal<PressureValueSignal>(), 1), SignalColors.OverTimeValueColor);

        _temperatureChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
            new ChartTitle("Temperature over Time"),
            new ChartAxisConfig("Temperature", Unit.Celsius, -500, 500)));

        // Unlike the pressure chart, the graph is added before the unit and range bindings; both
        // charts still end with auto-scaling on.
        _temperatureChart.AddGraph("Temperature", new NumericSignalOverTimeDataSource(
            DeviceModel.GetSignal<TemperatureValueSignal>(), 1), SignalColors.OverTimeValueColor);
        _temperatureChart.BindAxisYUnitToParameter(DeviceModel.GetParameter<TemperatureUnitParameter>());
        _temperatureChart.BindAxisYRangeToParameters(
            DeviceModel.GetParameter<TemperatureMinParameter>(),
            DeviceModel.GetParameter<TemperatureMaxParameter>(),
            1f);

        _temperatureChart.AutoScaleYIsActive = true;

        // Called once, after both charts have been added as doc components.
        ActivateContent();
    }
}

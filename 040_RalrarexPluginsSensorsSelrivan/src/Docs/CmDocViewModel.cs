/*
 * Builds the condition-monitoring document for a Selrivan device as four histogram charts. When
 * InitializeDeviceDocComponents runs, each private initializer asks the shared chart factory for a
 * histogram chart fed by one histogram parameter set from DeviceModel. It then binds the chart's
 * X-axis range to a start/end parameter pair from the same model and passes the chart to
 * AddDeviceDocComponent. The document belongs only to a DevicePage, and the left-pane Overall
 * group with the store and reset statistics buttons is tied to this document type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Plugins.Sensors.Selrivan.Pages;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

using HistogramFrequencyLifeTimeRangeEndParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram.HistogramFrequencyLifeTimeRangeEndParameter;
using HistogramFrequencyLifeTimeRangeStartParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram.HistogramFrequencyLifeTimeRangeStartParameter;
using HistogramTemperatureLifeTimeRangeEndParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram.HistogramTemperatureLifeTimeRangeEndParameter;
using HistogramTemperatureLifeTimeRangeStartParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram.HistogramTemperatureLifeTimeRangeStartParameter;
namespace Ralrarex.Plugins.Sensors.Selrivan.Docs;

public sealed class CmDocViewModel : DeviceDocBaseViewModel<SelrivanDeviceModelBase>
{
    /// <summary>
    /// Kept from construction and used by all four histogram initializers to create their charts.
    /// </summary>
    private readonly IChartAreaFactory _chartAreaFactory;

    public CmDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
        DisplayName = DocTitles.ConditionMonitoring;
    }

    /// <summary>
    /// Fixed sort position 3; the monitoring and parametrization tab documents under the same
    /// DevicePage report 0 and 1.
    /// </summary>
    public override int SortingIndex => 3;

    /// <summary>
    /// Only a DevicePage (or a subclass) gets this document; any other item, including null, yields
    /// false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is DevicePage;
    }

    /// <summary>
    /// Adds the charts in the order distance, frequency, device temperature, supply voltage, so
    /// moving a call changes the order in which components are added. Every initializer reads
    /// DeviceModel, so this must only run once a device model is available.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
        InitializeDistanceHistogram();
        InitializeFrequencyHistogram();
        InitializeDeviceTemperatureHistogram();
        InitializePowerSupplyVoltageHistogram();
    }

    private void InitializeDeviceTemperatureHistogram()
    {
        // Ticks sit between bars, and no axis config is passed (null), unlike the distance chart.
        // The settings selector uses a key specific to this chart, so its settings stay separate
        // from the other three histograms.
        IHistogramChartAreaViewModel deviceTemperatureChart = _chartAreaFactory.CreateHistogramChartAreaViewModel
        (
            DeviceModel.GetHistogramParameterSet<IDeviceTemperatureLifetimeHistogramParameterSet>(),
            HistogramAxisXTickPosition.BetweenBars,
            null,
            null,
            CreateChartSettingSelector(ChartKeys.DeviceTemperatureHistogram)
        );

        // These range types resolve through the using aliases at the top of the file, which take
        // precedence over same-named types in the namespaces imported with plain using directives.
        deviceTemperatureChart.BindAxisXRangeToParameters
        (
            DeviceModel.GetParameter<HistogramTemperatureLifeTimeRangeStartParameter>(),
            DeviceModel.GetParameter<HistogramTemperatureLifeTimeRangeEndParameter>()
        );

        // Only this chart binds its X-axis unit to a parameter, so the axis follows the device's
        // TemperatureUnitParameter; the other charts have either a fixed unit or none.
        deviceTemperatureChart.BindAxisXUnitToParameter(DeviceModel.GetParameter<TemperatureUnitParameter>());

        AddDeviceDocComponent(deviceTemperatureChart);
    }

    private void InitializePowerSupplyVoltageHistogram()
    {
        IHistogramChartAreaViewModel deviceSupplyVoltageChart = _chartAreaFactory.CreateHistogramChartAreaViewModel
        (
            DeviceModel.GetHistogramParameterSet<IPowerSupplyVoltageLifetimeHistogramParameterSet>(),
            HistogramAxisXTickPosition.BetweenBars,
            null,
            null,
            CreateChartSettingSelector(ChartKeys.PowerSupplyVoltageLifetimeHistogram)
        );

        // Range is bound to the voltage lifetime start/end parameters; no unit binding is made for
        // this chart.
        deviceSupplyVoltageChart.BindAxisXRangeToParameters
        (
            DeviceModel.GetParameter<HistogramVoltageLifeTimeRangeStartParameter>(),
            DeviceModel.GetParameter<HistogramVoltageLifeTimeRangeEndParameter>()
        );

        AddDeviceDocComponent(deviceSupplyVoltageChart);
    }

    private void InitializeDistanceHistogram()
    {
        // Only chart with an explicit axis config: the label "Distance out (scaled)" and a fixed
        // millimetre unit rather than one bound to a parameter.
        IHistogramChartAreaViewModel distanceResettableHistogramChartViewModel = _chartAreaFactory.CreateHistogramChartAreaViewModel
        (
            DeviceModel.GetHistogramParameterSet<IDistanceResettableHistogramParameterSet>(),
            HistogramAxisXTickPosition.BetweenBars,
            new ChartAxisConfig("Distance out (scaled)", Unit.Millimeter),
            null,
            CreateChartSettingSelector(ChartKeys.DistanceResettableHistogram)
        );

        // The distance range uses the float start/end parameters, which come from the plain
        // namespace imports rather than from the aliases.
        distanceResettableHistogramChartViewModel.BindAxisXRangeToParameters
        (
            DeviceModel.GetParameter<HistogramDistanceRangeStartFloatParameter>(),
            DeviceModel.GetParameter<HistogramDistanceRangeEndFloatParameter>()
        );

        AddDeviceDocComponent(distanceResettableHistogramChartViewModel);
    }

    private void InitializeFrequencyHistogram()
    {
        IHistogramChartAreaViewModel frequencyResettableHistogramChartViewModel = _chartAreaFactory.CreateHistogramChartAreaViewModel
        (
            DeviceModel.GetHistogramParameterSet<IFrequencyResettableHistogramParameterSet>(),
            HistogramAxisXTickPosition.BetweenBars,
            null,
            null,
            CreateChartSettingSelector(ChartKeys.FrequencyResettableHistogram)
        );

        // Start and end types resolve through the frequency using aliases at the top of the file.
        frequencyResettableHistogramChartViewModel.BindAxisXRangeToParameters
        (
            DeviceModel.GetParameter<HistogramFrequencyLifeTimeRangeStartParameter>(),
            DeviceModel.GetParameter<HistogramFrequencyLifeTimeRangeEndParameter>()
        );

        AddDeviceDocComponent(frequencyResettableHistogramChartViewModel);
    }
}

/*
 * Builds the condition-monitoring document with three histogram charts for a device page, and only
 * for sensors whose device model is an OT700DeviceModelBase. InitializeDeviceDocComponents builds
 * and adds the charts in a fixed order: distance, then device temperature, then power supply
 * voltage. Each chart follows the same steps. The injected chart area factory creates it from a
 * histogram parameter set read from DeviceModel, its x-axis range is bound to a start and end
 * parameter pair, and it is added as a doc component. Only the temperature chart also binds its
 * x-axis unit to a parameter.
 */
using Autofac;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Plugins.Sensors.OTxxx.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using HistogramTemperatureLifeTimeRangeEndParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram.HistogramTemperatureLifeTimeRangeEndParameter;
using HistogramTemperatureLifeTimeRangeStartParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram.HistogramTemperatureLifeTimeRangeStartParameter;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs;

public sealed class CmDocViewModel
    : DeviceDocBaseViewModel<OTxxxDeviceModelBase>, IDependOnItemAndModel
{
    /// <summary>
    /// Shared by all three chart initializers to create the histogram chart view models.
    /// </summary>
    private readonly IChartAreaFactory _chartAreaFactory;

    public CmDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
        DisplayName = DocTitles.ConditionMonitoring;
    }

    /// <summary>
    /// Ordering key. The top-level Monitoring and Parametrization docs attached to a DevicePage in
    /// this program use 0 and 1.
    /// </summary>
    public override int SortingIndex => 3;

    /// <summary>
    /// The checks short-circuit, so the device model manager is only queried once the model is an
    /// IoLinkSensor. A null or non-OT700 device model fails the type pattern and yields false.
    /// </summary>
    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel) =>
        item is DevicePage && itemModel is IoLinkSensor ioLinkSensor &&
        _deviceModelManager.GetDeviceModelFor(ioLinkSensor) is OT700DeviceModelBase;

    /// <summary>
    /// Components are added in the order of these calls, so reordering them changes the order in
    /// which the charts are added.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
        InitializeDistanceHistogram();
        InitializeDeviceTemperatureHistogram();
        InitializePowerSupplyVoltageHistogram();
    }

    private void InitializeDeviceTemperatureHistogram()
    {
        // Bar edges get the x-axis ticks, and chart settings are selected under the temperature
        // lifetime key.
        var chartAreaViewModel = _chartAreaFactory.CreateHistogramChartAreaViewModel(
            DeviceModel.GetHistogramParameterSet<IDeviceTemperatureLifetimeHistogramParameterSet>(),
            HistogramAxisXTickPosition.BetweenBars,
            chartSettingSelector: CreateChartSettingSelector(ChartKeys.DeviceTemperatureLifetimeHistogram));

        // Ties the visible x-axis span to the device's configured temperature histogram range.
        chartAreaViewModel.BindAxisXRangeToParameters(
            DeviceModel.GetParameter<HistogramTemperatureLifeTimeRangeStartParameter>(),
            DeviceModel.GetParameter<HistogramTemperatureLifeTimeRangeEndParameter>());

        // Only this chart binds an axis unit, so the x-axis unit follows the selected temperature
        // unit.
        ITemperatureUnitParameter temperatureUnitParameter =
            DeviceModel.GetParameter<ITemperatureUnitParameter>();
        chartAreaViewModel.BindAxisXUnitToParameter(temperatureUnitParameter);

        AddDeviceDocComponent(chartAreaViewModel);
    }

    private void InitializePowerSupplyVoltageHistogram()
    {
        // Same construction as the temperature chart, but under the voltage lifetime histogram
        // key.
        var chartAreaViewModel = _chartAreaFactory.CreateHistogramChartAreaViewModel(
            DeviceModel
                .GetHistogramParameterSet<IPowerSupplyVoltageLifetimeHistogramParameterSet>(),
            HistogramAxisXTickPosition.BetweenBars,
            chartSettingSelector: CreateChartSettingSelector(ChartKeys.PowerSupplyVoltageLifetimeHistogram));

        // Voltage range parameters define the x-axis span; no unit parameter is bound for this
        // chart.
        chartAreaViewModel.BindAxisXRangeToParameters(
            DeviceModel.GetParameter<HistogramVoltageLifeTimeRangeStartParameter>(),
            DeviceModel.GetParameter<HistogramVoltageLifeTimeRangeEndParameter>());

        AddDeviceDocComponent(chartAreaViewModel);
    }

    private void InitializeDistanceHistogram()
    {
        // Uses the resettable distance histogram set rather than a lifetime set.
        var chartAreaViewModel = _chartAreaFactory.CreateHistogramChartAreaViewModel(
            DeviceModel.GetHistogramParameterSet<IDistanceResettableHistogramParameterSet>(),
            HistogramAxisXTickPosition.BetweenBars,
            chartSettingSelector: CreateChartSettingSelector(ChartKeys.DistanceResettableHistogram));

        // Distance range bounds come from float parameters, unlike the temperature and voltage
        // pairs.
        chartAreaViewModel.BindAxisXRangeToParameters(
            DeviceModel.GetParameter<HistogramDistanceRangeStartFloatParameter>(),
            DeviceModel.GetParameter<HistogramDistanceRangeEndFloatParameter>());

        AddDeviceDocComponent(chartAreaViewModel);
    }
}

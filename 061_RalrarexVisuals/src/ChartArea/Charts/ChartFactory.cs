/*
 * Builds view models for live line, binary-state and bar charts over time, for stationary charts
 * and for histograms. Each public method prepares the axis configs first. It fills in supported
 * scale types, the initial scale type and number formats wherever the caller left them unset, and
 * modifies caller-supplied axis configs in place. InitChartConfiguration then looks up a stored
 * chart setting that can overwrite those axis values. Finally the axes, the setting and the
 * resource manager, plus the timer factory for the time-based charts, go to the view model
 * constructor.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Types;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.Utils;
using Timer = Ralrarex.Common.Utils.Timer;

namespace Ralrarex.Visuals.ChartArea.Charts;

public class ChartFactory : IChartFactory
{
    private readonly IChartConfigurationManager _configManager;
    private readonly IResourceManager _resourceManager;

    /// <summary>
    ///     This factory method for creating ITimer objects exist to make testing easier
    /// </summary>
    private readonly Func<double, ITimer> _timerFactory = x=> new Timer(x);

    /// <summary>
    /// Passing null for timerFactory keeps the default, which builds a Timer from the given double.
    /// </summary>
    public ChartFactory(IChartConfigurationManager configManager, IResourceManager resourceManager, Func<double, ITimer> timerFactory = null)
    {
        _configManager = configManager;
        _resourceManager = resourceManager;
        _timerFactory = timerFactory ?? _timerFactory;
    }

    /// <summary>
    /// Leaves the configuration manager unset and keeps the default timer factory.
    /// InitChartConfiguration reads the configuration manager whenever a setting selector is given.
    /// </summary>
    public ChartFactory(IResourceManager resourceManager)
    {
        _resourceManager = resourceManager;
    }

    public ILineOverTimeChartViewModel CreateLineOverTimeChart(
        IChartAxisConfig yAxisConfig,
        IChartSettingSelector chartSettingSelector = null)
    {
        var xAxisConfig = CreateLiveAxisConfig();

        ConfigureYAxis(yAxisConfig);
        // The stored setting is read only after the y-axis defaults are filled in, so values from
        // the setting win over them.
        var chartSetting = InitChartConfiguration(chartSettingSelector, xAxisConfig, yAxisConfig);

        return new LineOverTimeChartViewModel(xAxisConfig, yAxisConfig, chartSetting, _resourceManager, _timerFactory);
    }

    public ILineOverTimeChartViewModel CreateLineOverTimeIndicatorChart(
        IChartAxisConfig yAxisConfig,
        string chartTitle)
    {
        var xAxisConfig = CreateLiveAxisConfig();

        ConfigureYAxis(yAxisConfig);

        // Passes no chart setting, so this chart is not synchronized with any stored
        // configuration.
        return new LineOverTimeChartViewModel(xAxisConfig, yAxisConfig, null, _resourceManager, _timerFactory);
    }

    public IBinaryLineOverTimeChartViewModel CreateBinaryLineOverTimeChart(IChartSettingSelector chartSettingSelector = null)
    {
        var xAxisConfig = CreateLiveAxisConfig();
        // The range -0.01 to 1.01 keeps a small margin around the values 0 and 1.
        var yAxisConfig = new ChartAxisConfig("State", Unit.None, min: -0.01, max: 1.01);
        yAxisConfig.SetLinearScaleTypeAsSupported(NumberFormat.Decimal);
        yAxisConfig.InitialSelectedScaleType = ScaleType.Linear;
        // The two equidistant ticks are set only when the caller's config has no manual tick
        // config yet.
        yAxisConfig.ManualAxisTickConfig ??= new EquidistantAxisTickConfig(2);
        var chartSetting = InitChartConfiguration(chartSettingSelector, xAxisConfig, yAxisConfig);

        return new BinaryLineOverTimeChartViewModel(xAxisConfig, yAxisConfig, chartSetting, _resourceManager, _timerFactory);
    }

    public IBarOverTimeChartViewModel CreateBarOverTimeChart(double yRangeMin, double yRangeMax, IChartSettingSelector chartSettingSelector = null)
    {
        var xAxisConfig = CreateLiveAxisConfig();
        var yAxisConfig = new ChartAxisConfig("Count", Unit.None, yRangeMin, yRangeMax);
        yAxisConfig.SetLogarithmicScaleTypeAsSupported(NumberFormat.Decimal);
        // Logarithmic is the only supported scale type here and is also selected at start.
        yAxisConfig.InitialSelectedScaleType = ScaleType.Logarithmic;
        var chartSetting = InitChartConfiguration(chartSettingSelector, xAxisConfig, yAxisConfig);

        return new BarOverTimeChartViewModel(xAxisConfig, yAxisConfig, chartSetting, _resourceManager, _timerFactory);
    }

    public IStationaryChartViewModel CreateStationaryChart(IChartAxisConfig xAxisConfig, IChartAxisConfig yAxisConfig, IChartSettingSelector chartSettingSelector= null)
    {
        // The x axis is always marked linear with scientific format, whatever the caller
        // configured.
        xAxisConfig.SetLinearScaleTypeAsSupported(NumberFormat.Scientific);
        xAxisConfig.InitialSelectedScaleType = ScaleType.Linear;

        // This is the same fallback as ConfigureYAxis, except that logarithmic scales default to
        // decimal rather than scientific format.
        if (!yAxisConfig.GetSupportedScaleTypeDescriptors().Any())
            yAxisConfig.SetLinearScaleTypeAsSupported();
        if (yAxisConfig.InitialSelectedScaleType == default)
            yAxisConfig.InitialSelectedScaleType = ScaleType.Linear;

        var scaleTypeDefaults = new ScaleTypeDefaultDescriptor();
        scaleTypeDefaults.AddDefinitionFor(ScaleType.Linear, NumberFormat.Scientific);
        scaleTypeDefaults.AddDefinitionFor(ScaleType.Logarithmic, NumberFormat.Decimal);

        ReplaceDefaultNumberFormatsByItsDefinitions(yAxisConfig, scaleTypeDefaults);

        var chartSetting = InitChartConfiguration(chartSettingSelector, xAxisConfig, yAxisConfig);

        return new StationaryChartViewModel(xAxisConfig, yAxisConfig, chartSetting, _resourceManager);
    }

    public IHistogramViewModel CreateHistogram(IChartAxisConfig xAxisConfig, HistogramAxisXTickPosition tickPosition, IHistogramParameterSet parameterSet,
        IDeviceCommand resetDataCommand, IChartSettingSelector chartSettingSelector = null)
    {
        xAxisConfig.SetLinearScaleTypeAsSupported(NumberFormat.Decimal);
        xAxisConfig.InitialSelectedScaleType = ScaleType.Linear;

        var numberOfTicks = parameterSet.GetNumberOfBins();
        // One tick per bar boundary needs one more tick than bins: with 10 bins and BetweenBars,
        // 10 + 1 = 11 ticks.
        if (tickPosition == HistogramAxisXTickPosition.BetweenBars)
            numberOfTicks++;

        xAxisConfig.ManualAxisTickConfig = new EquidistantAxisTickConfig(numberOfTicks);

        var yAxisConfig =
            new ChartAxisConfig("Count", Unit.None, 0, double.MaxValue);
        yAxisConfig.SetLinearScaleTypeAsSupported(NumberFormat.Decimal);
        yAxisConfig.SetLogarithmicScaleTypeAsSupported(NumberFormat.Decimal);
        yAxisConfig.SetNormalizedScaleTypeAsSupported(NumberFormat.Scientific);
        yAxisConfig.InitialSelectedScaleType = ScaleType.Linear;

        var chartSetting = InitChartConfiguration(chartSettingSelector, xAxisConfig, yAxisConfig);

        return new HistogramViewModel(xAxisConfig, yAxisConfig, parameterSet, resetDataCommand, chartSetting, _resourceManager);
    }

    /// <summary>
    ///     Synchronizes chartSettings with axes only if both are specified.
    /// </summary>
    private ChartSetting InitChartConfiguration(
        IChartSettingSelector chartSettingSelector,
        IChartAxisConfig xAxisConfig,
        IChartAxisConfig yAxisConfig)
    {
        // With no selector, no lookup happens and the view model receives a null setting.
        if (chartSettingSelector == null)
            return null;
        // If the lookup fails, the axes keep their prepared values and whatever TryGetSettingFor
        // wrote to chartSetting is returned.
        if (_configManager.TryGetSettingFor(chartSettingSelector, out var chartSetting))
        {
            ChartSettingSynchronizationHelper.ReadAxisConfigsFromSetting(chartSetting, xAxisConfig, yAxisConfig);
        }

        return chartSetting;
    }

    private static void ConfigureYAxis(IChartAxisConfig yAxisConfig)
    {
        if (!yAxisConfig.GetSupportedScaleTypeDescriptors().Any())
            yAxisConfig.SetLinearScaleTypeAsSupported();
        // A scale type equal to the enum's default value counts as not chosen.
        if (yAxisConfig.InitialSelectedScaleType == default)
            yAxisConfig.InitialSelectedScaleType = ScaleType.Linear;

        var scaleTypeDefaults = new ScaleTypeDefaultDescriptor();
        scaleTypeDefaults.AddDefinitionFor(ScaleType.Linear, NumberFormat.Scientific);
        // For live y axes, both linear and logarithmic scales fall back to scientific format.
        scaleTypeDefaults.AddDefinitionFor(ScaleType.Logarithmic, NumberFormat.Scientific);

        ReplaceDefaultNumberFormatsByItsDefinitions(yAxisConfig, scaleTypeDefaults);
    }

    private static IChartAxisConfig CreateLiveAxisConfig()
    {
        // The time axis is displayed in seconds from 0 to 45, while UnitForStoring is
        // milliseconds.
        var xAxisConfig = new ChartAxisConfig(
            "Time",
            Unit.Second,
            min: 0d,
            max: 45d)
        {
            UnitForStoring = Unit.Millisecond
        };

        xAxisConfig.SetLinearScaleTypeAsSupported(NumberFormat.Scientific);
        xAxisConfig.InitialSelectedScaleType = ScaleType.Linear;

        return xAxisConfig;
    }

    private static void ReplaceDefaultNumberFormatsByItsDefinitions(IChartAxisConfig chartAxisConfig, ScaleTypeDefaultDescriptor scaleTypeDefaultDescriptor)
    {
        // Only descriptors still at NumberFormat.Default are replaced, and Apply runs the lambda
        // on each of them. In a stationary chart, a linear descriptor at Default becomes
        // Scientific, while one the caller set to Decimal keeps Decimal.
        chartAxisConfig.GetSupportedScaleTypeDescriptors()
            .Where(scaleTypeAndItsFormat => scaleTypeAndItsFormat.NumberFormatBelowThreshold == NumberFormat.Default)
            .Apply(scaleTypeAndItsFormat =>
            {
                scaleTypeAndItsFormat.NumberFormatBelowThreshold =
                    scaleTypeDefaultDescriptor.GetDefaultFormatFor(scaleTypeAndItsFormat.ScaleType);
            });
    }
}

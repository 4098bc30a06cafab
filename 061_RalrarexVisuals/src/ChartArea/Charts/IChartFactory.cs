/*
 * Creates the chart view models: line, indicator, binary and bar charts over time, stationary
 * charts and histograms. Every method except the indicator chart takes an optional chart setting
 * selector. Axis configs come from the caller, except for the bar chart, which takes a fixed Y
 * range, and the binary chart, which takes none.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Configuration;

namespace Ralrarex.Visuals.ChartArea.Charts;

public interface IChartFactory
{
    ILineOverTimeChartViewModel CreateLineOverTimeChart(
        IChartAxisConfig yAxisConfig,
        IChartSettingSelector? chartSettingSelector = null);

    /// <summary>
    /// Takes a title in place of a setting selector.
    /// </summary>
    ILineOverTimeChartViewModel CreateLineOverTimeIndicatorChart(
        IChartAxisConfig yAxisConfig,
        string chartTitle);

    IBinaryLineOverTimeChartViewModel CreateBinaryLineOverTimeChart(IChartSettingSelector? chartSettingSelector = null);

    IBarOverTimeChartViewModel CreateBarOverTimeChart(
        double yRangeMin,
        double yRangeMax,
        IChartSettingSelector? chartSettingSelector = null);

    IStationaryChartViewModel CreateStationaryChart(
        IChartAxisConfig xAxisConfig,
        IChartAxisConfig yAxisConfig,
        IChartSettingSelector? chartSettingSelector = null);

    /// <summary>
    /// Also needs the tick position, the histogram parameter set and a reset command, which may be
    /// null.
    /// </summary>
    IHistogramViewModel CreateHistogram(
        IChartAxisConfig xAxisConfig,
        HistogramAxisXTickPosition tickPosition,
        IHistogramParameterSet parameterSet,
        IDeviceCommand? resetDataCommand,
        IChartSettingSelector? chartSettingSelector = null);
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;

namespace Ralrarex.Visuals.ChartArea;

/// <summary>
/// Makes the chart areas of the device document pages. A chart setting selector, when given, names
/// the stored settings the chart starts with.
/// </summary>
public interface IChartAreaFactory
{
    /// <summary>
    /// Lines over time against the value axis xAxisConfig describes.
    /// </summary>
    ILineOverTimeChartAreaViewModel CreateLineOverTimeChartAreaViewModel(ChartTitle chartTitle,
        IChartAxisConfig xAxisConfig, IChartSettingSelector chartSettingSelector = null);

    IBinaryLineOverTimeChartAreaViewModel CreateBinaryLineOverTimeChartAreaViewModel(ChartTitle chartTitle,
        IChartSettingSelector chartSettingSelector = null);

    IBarOverTimeChartAreaViewModel CreateBarOverTimeChartAreaViewModel(ChartTitle chartTitle, double minY, double maxY,
        IChartSettingSelector chartSettingSelector = null);

    /// <summary>
    /// The histogram of a device's parameter set; without an X axis config or a title, the
    /// set's title and unit are taken.
    /// </summary>
    IHistogramChartAreaViewModel CreateHistogramChartAreaViewModel(IHistogramParameterSet parameterSet,
        HistogramAxisXTickPosition tickPosition, IChartAxisConfig xAxisConfig = null, ChartTitle chartTitle = null,
        IChartSettingSelector chartSettingSelector = null);

    IStationaryChartAreaViewModel CreateStationaryChartAreaViewModel(ChartTitle chartTitle, IChartAxisConfig xAxisConfig,
        IChartAxisConfig yAxisConfig, IChartSettingSelector chartSettingSelector = null);
}

/*
 * Builds the chart area view models. Each Create method first asks the chart factory for the
 * matching chart, then wraps that chart in an area together with the title and the three services
 * held here: data storage, window manager and last-used paths. All areas made by one factory
 * therefore share one storage and one window manager; only the chart and the title differ from
 * call to call. An optional chart setting selector is passed to the chart factory unchanged, null
 * included.
 */
using Caliburn.Micro;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Ralrarex.Visuals.ChartArea.Types;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;

namespace Ralrarex.Visuals.ChartArea;

/// <summary>
/// Makes each chart area around a chart from the chart factory; every area stores its data with
/// the same storage and asks for the export file through the window manager.
/// </summary>
public class ChartAreaFactory : IChartAreaFactory
{
    /// <summary>
    /// Builds the chart inside each area; the factory keeps no reference to the charts it makes.
    /// </summary>
    private readonly IChartFactory _chartFactory;
    private readonly IChartDataStorage _chartDataStorage;
    private readonly IWindowManager _windowManager;
    private readonly ILastUsedPathsService _lastUsedPathsService;

    /// <summary>
    /// The chart factory, storage and window manager must not be null. The last-used paths service
    /// is taken without a check and handed to every area as given.
    /// </summary>
    public ChartAreaFactory(IChartFactory chartFactory, IChartDataStorage chartDataStorage, IWindowManager windowManager,
        ILastUsedPathsService lastUsedPathsService)
    {
        _chartFactory = chartFactory ?? throw new ArgumentNullException(nameof(chartFactory));
        _chartDataStorage = chartDataStorage ?? throw new ArgumentNullException(nameof(chartDataStorage));
        _windowManager = windowManager ?? throw new ArgumentNullException(nameof(windowManager));
        _lastUsedPathsService = lastUsedPathsService;
    }

    public ILineOverTimeChartAreaViewModel CreateLineOverTimeChartAreaViewModel(ChartTitle chartTitle,
        IChartAxisConfig xAxisConfig, IChartSettingSelector chartSettingSelector = null)
    {
        return new LineOverTimeChartAreaViewModel(_chartFactory.CreateLineOverTimeChart(xAxisConfig, chartSettingSelector),
            chartTitle, _chartDataStorage, _windowManager, _lastUsedPathsService);
    }

    public IBinaryLineOverTimeChartAreaViewModel CreateBinaryLineOverTimeChartAreaViewModel(ChartTitle chartTitle,
        IChartSettingSelector chartSettingSelector = null)
    {
        return new BinaryLineOverTimeChartAreaViewModel(_chartFactory.CreateBinaryLineOverTimeChart(chartSettingSelector),
            chartTitle, _chartDataStorage, _windowManager, _lastUsedPathsService);
    }

    /// <summary>
    /// minY and maxY go only to the chart factory; the area receives the finished chart and never
    /// sees them.
    /// </summary>
    public IBarOverTimeChartAreaViewModel CreateBarOverTimeChartAreaViewModel(ChartTitle chartTitle, double minY, double maxY,
        IChartSettingSelector chartSettingSelector = null)
    {
        return new BarOverTimeChartAreaViewModel(_chartFactory.CreateBarOverTimeChart(minY, maxY, chartSettingSelector),
            chartTitle, _chartDataStorage, _windowManager, _lastUsedPathsService);
    }

    public IHistogramChartAreaViewModel CreateHistogramChartAreaViewModel(IHistogramParameterSet parameterSet,
        HistogramAxisXTickPosition tickPosition, IChartAxisConfig xAxisConfig = null, ChartTitle chartTitle = null,
        IChartSettingSelector chartSettingSelector = null)
    {
        // parameterSet must not be null, since its reset command is always read. When no axis
        // config is given, one is made from the set's Title and Unit. Example: a set titled Flow,
        // with no axis config and no title, gets an X axis titled Flow with the set's unit, and
        // the area is titled Flow as well.
        var histogram = _chartFactory.CreateHistogram(xAxisConfig ?? new ChartAxisConfig(parameterSet.Title, parameterSet.Unit),
            tickPosition, parameterSet, parameterSet.ResetDataCommand, chartSettingSelector);
        // A chartTitle passed in takes precedence over the parameter set's title.
        return new HistogramChartAreaViewModel(histogram, chartTitle ?? new ChartTitle(parameterSet.Title), _chartDataStorage,
            _windowManager, _lastUsedPathsService);
    }

    /// <summary>
    /// Both axis configs are required here, unlike the line chart, which takes only an X config.
    /// </summary>
    public IStationaryChartAreaViewModel CreateStationaryChartAreaViewModel(ChartTitle chartTitle, IChartAxisConfig xAxisConfig,
        IChartAxisConfig yAxisConfig, IChartSettingSelector chartSettingSelector = null)
    {
        return new StationaryChartAreaViewModel(_chartFactory.CreateStationaryChart(xAxisConfig, yAxisConfig, chartSettingSelector),
            chartTitle, _chartDataStorage, _windowManager, _lastUsedPathsService);
    }
}

/*
 * Writes chart data with both axis configurations and the X axis major tick positions to a file
 * path.
 */
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Data;

namespace Ralrarex.Visuals.ChartArea.PersistentStorage;

public interface IChartDataStorage {
    void Save(IChartAxisConfig xAxisConfig, IChartAxisConfig yAxisConfig, double[] majorTicksOfAxisX, IEnumerable<IChartData> data, string filePath);
}

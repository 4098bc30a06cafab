using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Points;

namespace Ralrarex.Visuals.ChartArea.Types.Interfaces;

/// <summary>
/// A chart area of lines and points that do not move over time.
/// </summary>
public interface IStationaryChartAreaViewModel : IChartAreaViewModel, IHavePrimaryAxisYParameterBindingFunctions
{
    void AddLineGraph(string title, IStationaryDataSource dataSource, Color color);

    void AddPointGraph(IPointStationaryDataSource dataSource, Color color);
}

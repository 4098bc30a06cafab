/*
 * Stationary chart that adds titled line graphs from data sources and untitled point graphs from
 * point sources. It can clear its graphs and bind its Y axis to device parameters.
 */
using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Points;

namespace Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;

public interface IStationaryChartViewModel : IChartViewModel, IHavePrimaryAxisYParameterBindingFunctions
{
    void AddLineGraph(string title, IStationaryDataSource graphDataSource, Color color);

    void AddPointGraph(IPointStationaryDataSource graphDataSource, Color color);

    void ClearGraphs();
}

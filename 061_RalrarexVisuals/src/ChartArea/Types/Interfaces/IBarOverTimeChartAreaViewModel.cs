/*
 * Declares the bar-over-time chart area, whose time controls and Y axis parameter binding come
 * from its base interfaces and whose graph is set through SetGraph and cleared through
 * ClearGraphs.
 */
using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

namespace Ralrarex.Visuals.ChartArea.Types.Interfaces;

/// <summary>
/// A chart area of bars over time.
/// </summary>
public interface IBarOverTimeChartAreaViewModel :
    IChartAreaViewModel,
    IHaveTimeControls,
    IHavePrimaryAxisYParameterBindingFunctions
{
    bool HasReducedSamplingRate { get; }

    void SetGraph(string title, IOverTimeDataSource dataSource, Color color);

    void ClearGraphs();
}

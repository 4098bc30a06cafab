/*
 * Declares the line-over-time chart area, whose time controls can be bound to another chart's.
 * Value graphs and state graphs, each fed by an over-time data source, are kept as two groups that
 * are added and cleared on their own.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;

namespace Ralrarex.Visuals.ChartArea.Types.Interfaces;

/// <summary>
/// A chart area of value lines over time, with state graphs beside them.
/// </summary>
public interface ILineOverTimeChartAreaViewModel :
    IChartAreaViewModel,
    IHaveTimeControls,
    IHavePrimaryAxisYParameterBindingFunctions
{
    bool HasReducedSamplingRate { get; }

    /// <summary>
    /// AddGraph returns the value graph it added, and AddStateGraph returns its StateOverTimeGraph,
    /// so callers can keep a handle on it.
    /// </summary>
    IValueOverTimeGraph AddGraph(string title, IOverTimeDataSource dataSource, Color color);

    void ClearGraphs();

    StateOverTimeGraph AddStateGraph(string title, IOverTimeDataSource dataSource,
        IEnumerable<StateOverTimeGraphState> states, bool setAsInitiallySelected = false);

    void ClearStateGraphs();
}

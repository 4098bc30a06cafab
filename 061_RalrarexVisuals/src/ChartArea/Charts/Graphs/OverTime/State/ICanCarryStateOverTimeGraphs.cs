/*
 * Lets a chart add state graphs, each fed by a data source with a set of states and optionally
 * marked as initially selected. The chart can also clear them.
 */
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;

public interface ICanCarryStateOverTimeGraphs
{
    StateOverTimeGraph AddStateGraph(string title, IOverTimeDataSource dataSource,
        IEnumerable<StateOverTimeGraphState> states, bool setAsInitiallySelected = false);

    void ClearStateGraphs();
}

/*
 * Exposes a chart's state graphs and the selected one, which may be null.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;

public interface IHaveStateOverTimeGraphs
{
    StateOverTimeGraphs StateOverTimeGraphs { get; }

    StateOverTimeGraph? SelectedStateOverTimeGraph { get; set; }
}

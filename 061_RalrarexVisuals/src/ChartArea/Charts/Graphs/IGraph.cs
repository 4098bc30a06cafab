/*
 * Base for chart graphs: a disposable object with a title.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Graphs;

public interface IGraph : IDisposable
{
    string Title { get; }
}

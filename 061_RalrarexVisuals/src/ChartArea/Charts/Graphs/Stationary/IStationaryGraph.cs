using Ralrarex.Common.SensorPlugin;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.Stationary;

/// <summary>
/// A graph whose points do not move over time; it takes new points from its data source while its
/// refresh trigger runs.
/// </summary>
public interface IStationaryGraph : IGraph, INumericGraph, IHaveStartAndStoppableRefreshTrigger
{
}

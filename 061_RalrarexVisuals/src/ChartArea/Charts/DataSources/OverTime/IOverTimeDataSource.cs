/*
 * Time-based data source that reports a sampling interval and raises DataAdded with the sender and
 * the added graph data.
 */
using Ralrarex.Common.Signals;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

public delegate void DataAddedHandler(IOverTimeDataSource sender, IEnumerable<OverTimeGraphData> data);

public interface IOverTimeDataSource
    : IHaveSamplingInterval, IDisposable
{
    event DataAddedHandler DataAdded;
}

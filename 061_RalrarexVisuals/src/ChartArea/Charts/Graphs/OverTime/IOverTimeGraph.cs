/*
 * Time-based graph with data reset, change notification, an Update call and a sampling interval.
 */
using System.ComponentModel;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime;

public interface IOverTimeGraph : IGraph, ICanResetData, INotifyPropertyChanged
{
    void Update();

    TimeSpan SamplingInterval { get; }
}

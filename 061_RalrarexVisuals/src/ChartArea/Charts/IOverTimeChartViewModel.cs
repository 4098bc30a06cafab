/*
 * Time-based chart that can reset its data, clear its graphs and report whether its sampling rate
 * is reduced.
 */
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime;

namespace Ralrarex.Visuals.ChartArea.Charts;

public interface IOverTimeChartViewModel : IChartViewModel, ICanResetData
{
    bool HasReducedSamplingRate { get; }

    void ClearGraphs();
}

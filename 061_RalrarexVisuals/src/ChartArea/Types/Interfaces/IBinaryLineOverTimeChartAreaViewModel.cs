using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

namespace Ralrarex.Visuals.ChartArea.Types.Interfaces;

/// <summary>
/// A chart area of one on/off line over time.
/// </summary>
public interface IBinaryLineOverTimeChartAreaViewModel : IChartAreaViewModel, IHaveTimeControls
{
    bool HasReducedSamplingRate { get; }

    void SetGraph(string title, IOverTimeDataSource dataSource, Color color);

    void ClearGraphs();
}

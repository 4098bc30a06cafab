/*
 * Binary line chart over time whose graph is set from a title, data source and color.
 */
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using System.Windows.Media;

namespace Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;

public interface IBinaryLineOverTimeChartViewModel : IOverTimeChartViewModel
{
    void SetGraph(string title, IOverTimeDataSource dataSource, Color color);
}

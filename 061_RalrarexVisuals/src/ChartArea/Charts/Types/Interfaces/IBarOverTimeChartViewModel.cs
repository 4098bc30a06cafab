/*
 * Bar chart over time whose graph is set from a title, data source and color. Its Y offset and
 * range can be bound to device parameters.
 */
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime;
using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.Charts.Axes;

namespace Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;

public interface IBarOverTimeChartViewModel : IOverTimeChartViewModel, IHavePrimaryAxisYParameterBindingFunctions
{
    void SetGraph(string title, IOverTimeDataSource dataSource, Color color);
}

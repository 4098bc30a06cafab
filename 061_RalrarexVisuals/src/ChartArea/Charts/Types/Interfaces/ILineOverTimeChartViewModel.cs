/*
 * Line chart over time that adds value graphs and returns them as IValueOverTimeGraph. It also
 * carries state graphs and can bind its Y axis to device parameters.
 */
using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;

namespace Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;

public interface ILineOverTimeChartViewModel : IOverTimeChartViewModel, ICanCarryStateOverTimeGraphs,
    IHavePrimaryAxisYParameterBindingFunctions
{
    IValueOverTimeGraph AddGraph(string title, IOverTimeDataSource dataSource, Color color);
}

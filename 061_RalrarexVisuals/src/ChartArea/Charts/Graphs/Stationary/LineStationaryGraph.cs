/*
 * Graph that shows its data source as a line: the base class creates and adds the point series,
 * and this constructor then styles that series as a line in the given colour.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.Stationary
{
    using System.Windows.Media;

    using ElvaRo.WPF.Charting;
    using ElvaRo.WPF.Charting.Axes;

    using DataSources.Stationary.Lines;

    public class LineStationaryGraph : StationaryGraphBase
    {
        public LineStationaryGraph(
            string title,
            LanneRen lc,
            AxisX axisX,
            AxisY axisY,
            IStationaryDataSource dataSource,
            Color color,
            ChartConfigurator chartConfigurator)
            : base(title, lc, axisX, axisY, dataSource, color, chartConfigurator)
        {
            // Needs the PointSeries that the base constructor created first.
            ChartUtils.ExecuteOnUiThread(() =>
            {
                ChartConfigurator.CustomizeAsLine(PointSeries, color, 3);
            });
        }
    }
}

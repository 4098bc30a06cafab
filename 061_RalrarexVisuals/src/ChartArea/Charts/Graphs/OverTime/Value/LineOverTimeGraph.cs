/*
 * A plain line graph over time whose only addition to its base is how value annotations are
 * chosen, set by a flag that defaults to on.
 */
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation;
using System.Windows.Media;
using ElvaRo.WPF.Charting.Axes;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;

public class LineOverTimeGraph : LineOverTimeGraphBase
{
    #region Constructors (1)

    public LineOverTimeGraph(string title, ElvaRo.WPF.Charting.LanneRen lc, AxisX scrollingAxisX,
        PrimaryAxisY axisY, IOverTimeDataSource dataSource, Color color, ChartConfigurator chartConfigurator,
        bool valueAnnotations = true)
        : base(title, lc, scrollingAxisX, axisY, dataSource, color, chartConfigurator,
            GetValueAnnotationBehaviour(valueAnnotations, lc, chartConfigurator, scrollingAxisX, axisY))
    {
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// True gives point-series annotations, which the base constructor links to the created series
    /// if they implement the point-series interface. False gives NullValueAnnotationBehaviour.
    /// </summary>
    private static IValueAnnotationBehaviour GetValueAnnotationBehaviour(bool valueAnnotations, ElvaRo.WPF.Charting.LanneRen lc, ChartConfigurator chartConfigurator, AxisX axisX, PrimaryAxisY axisY)
    {
        if (valueAnnotations)
            return new PointSeriesAnnotationBehaviour(lc, chartConfigurator, axisX, axisY);

            return new NullValueAnnotationBehaviour();
    }

    #endregion Methods
}

/*
 * Value annotation behaviour attached to a point line series of the charting library.
 */
using ElvaRo.WPF.Charting.SeriesXY;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation;

public interface IPointSeriesValueAnnotationBehaviour : IValueAnnotationBehaviour
{
    void SetPointSeries(PointLineSeries pointSeries);
}

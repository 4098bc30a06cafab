/*
 * Value annotation behaviour attached to a line collection of the charting library.
 */
using ElvaRo.WPF.Charting.SeriesXY;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation;

public interface ILineCollectionValueAnnotationBehaviour : IValueAnnotationBehaviour
{
    void SetLineCollection(LineCollection lineCollection);
}

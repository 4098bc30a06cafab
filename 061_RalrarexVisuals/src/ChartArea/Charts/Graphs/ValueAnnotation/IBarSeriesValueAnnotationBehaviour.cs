/*
 * Value annotation for a bar series. The series comes as a Func rather than an instance, alongside
 * bin count, bin interval values and unit.
 */
using ElvaRo.WPF.Charting.SeriesXY;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation;

public interface IBarSeriesValueAnnotationBehaviour : IValueAnnotationBehaviour
{
    void SetBarSeries(Func<BarSeries> getBarSeries);

    void SetNumberOfBins(int numberOfBins);

    void SetBinIntervalValues(IEnumerable<double> binIntervalValues);

    void SetUnit(Unit unit);
}

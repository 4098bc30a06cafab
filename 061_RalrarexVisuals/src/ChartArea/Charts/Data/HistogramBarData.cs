/*
 * Immutable wrapper around a single double value for one histogram bar.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Data;

public class HistogramBarData
{
    public HistogramBarData(double value)
    {
        Value = value;
    }

    public double Value { get; }
}

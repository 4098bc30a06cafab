/*
 * Immutable pair of a sample's acquisition time and its value.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

public class OverTimeGraphData
{
    public OverTimeGraphData(DateTime acquisitionTime, double value)
    {
        AcquisitionTime = acquisitionTime;
        Value = value;
    }

    public DateTime AcquisitionTime { get; }

    public double Value { get; }
}

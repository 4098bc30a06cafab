namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// The layout the histogram records share: the range's start and end at sub-indices 3 and 4 (the
/// histogram range parameters), the bins after them. A model sets another number of bins with
/// WithNumberOfBins. The bins are read again every second while a chart shows them.
/// </summary>
internal static class HistogramLayout
{
    public const int SubIndexOfFirstBin = 5;
    public const int NumberOfBins = 20;
    public const int CyclicUpdateTimeMs = 1000;
}

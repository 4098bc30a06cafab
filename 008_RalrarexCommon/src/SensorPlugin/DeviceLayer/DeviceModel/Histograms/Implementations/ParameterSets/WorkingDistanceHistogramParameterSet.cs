/*
 * Defines the working distance histogram through its builder, with bins from sub-index 5 on.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// the working distance histogram (plugin 033): the bins of V_WorkingDistanceHistogram after its range start and end, from sub-index 5 on.
/// </summary>
public class WorkingDistanceHistogramParameterSet : HistogramParameterSetBase, IWorkingDistanceHistogramParameterSet
{
    /// <summary>
    /// Activator passes variable id, first bin, bin count and cycle in this order.
    /// </summary>
    public WorkingDistanceHistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins, int cyclicUpdateTimeMs)
        : base(variableId, subIndexOfFirstBin, numberOfBins, cyclicUpdateTimeMs)
    {
    }

    public static IHistogramParameterSetBuilder GetBuilder()
    {
        // NumberOfBins stays 0, so all sub-indices from 5 on are read. No Unit is set, so Build
        // passes on the builder's default unit. No reset command type is given.
        return new HistogramParameterSetBuilder<WorkingDistanceHistogramParameterSet>
        {
            Id = "V_WorkingDistanceHistogram",
            SubIndexOfFirstBin = 5,
            CyclicUpdateTimeMs = 1000,
            Title = "Working distance"
        };
    }
}

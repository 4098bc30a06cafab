/*
 * Defines the resettable distance histogram through its builder. The builder creates this class by
 * its constructor and, once the commands exist, gives it the distance histogram reset as its
 * ResetDataCommand.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// The resettable distance histogram: the bins of V_ProcessValue1ResetableHistogram after its range start and end (sub-indices 3
/// and 4, the range parameters beside it).
/// </summary>
public class DistanceResettableHistogramParameterSet : HistogramParameterSetBase, IDistanceResettableHistogramParameterSet
{
    /// <summary>
    /// Activator passes variable id, first bin, bin count and cycle in this order, so the signature
    /// must keep it.
    /// </summary>
    public DistanceResettableHistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins, int cyclicUpdateTimeMs)
        : base(variableId, subIndexOfFirstBin, numberOfBins, cyclicUpdateTimeMs)
    {
    }

    public static IHistogramParameterSetBuilder GetBuilder()
    {
        // NumberOfBins stays 0, so all sub-indices from 5 on are taken; Unit.None leaves the
        // values without a unit.
        var builder = new HistogramParameterSetBuilder<DistanceResettableHistogramParameterSet>
        {
            Id = "V_ProcessValue1ResetableHistogram",
            SubIndexOfFirstBin = 5,
            CyclicUpdateTimeMs = 1000,
            Title = "Distance",
            Unit = Unit.None
        };
        // Only the type is kept here; SetResetDataCommandAfterBuild fetches the command from the
        // container after Build has run.
        builder.SetResetDataCommandType<DistanceHistogramResetCommand>();
        return builder;
    }
}

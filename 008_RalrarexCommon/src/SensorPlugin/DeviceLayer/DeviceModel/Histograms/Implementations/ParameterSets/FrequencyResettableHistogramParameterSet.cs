/*
 * Defines the resettable frequency histogram through its builder. The same variable also backs the
 * level and velocity histograms, and the velocity histogram shares this reset command type.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// The resettable frequency histogram: the bins of V_ProcessValue2ResetableHistogram after its range start and end (sub-indices 3
/// and 4, the range parameters beside it).
/// </summary>
public class FrequencyResettableHistogramParameterSet : HistogramParameterSetBase, IFrequencyResettableHistogramParameterSet
{
    /// <summary>
    /// Activator passes variable id, first bin, bin count and cycle in this order, so the signature
    /// must keep it.
    /// </summary>
    public FrequencyResettableHistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins, int cyclicUpdateTimeMs)
        : base(variableId, subIndexOfFirstBin, numberOfBins, cyclicUpdateTimeMs)
    {
    }

    public static IHistogramParameterSetBuilder GetBuilder()
    {
        // NumberOfBins stays 0, so every sub-index from 5 on until the variable ends is a bin.
        var builder = new HistogramParameterSetBuilder<FrequencyResettableHistogramParameterSet>
        {
            Id = "V_ProcessValue2ResetableHistogram",
            SubIndexOfFirstBin = 5,
            CyclicUpdateTimeMs = 1000,
            Title = "Frequency",
            Unit = Unit.None
        };
        // Resolved from the command container by SetResetDataCommandAfterBuild once the commands
        // are built.
        builder.SetResetDataCommandType<FrequencyHistogramResetCommand>();
        return builder;
    }
}

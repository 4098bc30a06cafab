using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// The resettable distance histogram (process value 1); the distance histogram reset clears it.
/// </summary>
public class DistanceResettableHistogramParameterSet : HistogramParameterSet, IDistanceResettableHistogramParameterSet
{
    public DistanceResettableHistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins) : base(variableId, subIndexOfFirstBin, numberOfBins)
    {
    }

    public static IHistogramParameterSetBuilder GetBuilder()
    {
        var builder = new HistogramParameterSetBuilder<DistanceResettableHistogramParameterSet>
        {
            Id = "V_ProcessValue1ResetableHistogram",
            SubIndexOfFirstBin = HistogramLayout.SubIndexOfFirstBin,
            NumberOfBins = HistogramLayout.NumberOfBins,
            CyclicUpdateTimeMs = HistogramLayout.CyclicUpdateTimeMs,
            Unit = Unit.Millimeter,
            Title = "Distance",
        };
        builder.SetResetDataCommandType<IDistanceHistogramResetCommand>();
        return builder;
    }
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// The resettable level histogram (the second process value, as the distance one is the first):
/// the bins of V_ProcessValue2ResetableHistogram after its range start and end (sub-indices 3 and 4).
/// </summary>
public class LevelResettableHistogramParameterSet : HistogramParameterSetBase, ILevelResettableHistogramParameterSet
{
    public LevelResettableHistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins, int cyclicUpdateTimeMs)
        : base(variableId, subIndexOfFirstBin, numberOfBins, cyclicUpdateTimeMs)
    {
    }

    public static IHistogramParameterSetBuilder GetBuilder()
    {
        return new HistogramParameterSetBuilder<LevelResettableHistogramParameterSet>
        {
            Id = "V_ProcessValue2ResetableHistogram",
            SubIndexOfFirstBin = 5,
            CyclicUpdateTimeMs = 1000,
            Title = "Level",
            Unit = Unit.None
        };
    }
}

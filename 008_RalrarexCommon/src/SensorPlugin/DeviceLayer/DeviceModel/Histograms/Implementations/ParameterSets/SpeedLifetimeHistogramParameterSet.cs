using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// the speed lifetime histogram (plugin 033): the bins of V_PV2_Hist, the variable whose sub-indices 3 and 4 the speed range parameters read, from sub-index 5 on.
/// </summary>
public class SpeedLifetimeHistogramParameterSet : HistogramParameterSetBase, ISpeedLifetimeHistogramParameterSet
{
    public SpeedLifetimeHistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins, int cyclicUpdateTimeMs)
        : base(variableId, subIndexOfFirstBin, numberOfBins, cyclicUpdateTimeMs)
    {
    }

    public static IHistogramParameterSetBuilder GetBuilder()
    {
        return new HistogramParameterSetBuilder<SpeedLifetimeHistogramParameterSet>
        {
            Id = "V_PV2_Hist",
            SubIndexOfFirstBin = 5,
            CyclicUpdateTimeMs = 1000,
            Title = "Speed"
        };
    }
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// The resettable velocity histogram: the bins of V_ProcessValue2ResetableHistogram, the variable
/// the velocity range parameters name, after its range start and end; the reset of process value
/// 2's histogram clears it.
/// </summary>
public class VelocityResettableHistogramParameterSet : HistogramParameterSetBase, IVelocityResettableHistogramParameterSet
{
    public VelocityResettableHistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins, int cyclicUpdateTimeMs)
        : base(variableId, subIndexOfFirstBin, numberOfBins, cyclicUpdateTimeMs)
    {
    }

    public static IHistogramParameterSetBuilder GetBuilder()
    {
        var builder = new HistogramParameterSetBuilder<VelocityResettableHistogramParameterSet>
        {
            Id = "V_ProcessValue2ResetableHistogram",
            SubIndexOfFirstBin = 5,
            CyclicUpdateTimeMs = 1000,
            Title = "Velocity",
            Unit = Unit.MillimeterPerSecond
        };
        builder.SetResetDataCommandType<FrequencyHistogramResetCommand>();
        return builder;
    }
}

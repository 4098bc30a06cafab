using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// The power supply voltage over the device's lifetime; it is not reset.
/// </summary>
public class PowerSupplyVoltageLifetimeHistogramParameterSet : HistogramParameterSet, IPowerSupplyVoltageLifetimeHistogramParameterSet
{
    public PowerSupplyVoltageLifetimeHistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins) : base(variableId, subIndexOfFirstBin, numberOfBins)
    {
    }

    public static IHistogramParameterSetBuilder GetBuilder()
    {
        var builder = new HistogramParameterSetBuilder<PowerSupplyVoltageLifetimeHistogramParameterSet>
        {
            Id = "V_PowerSupplyVoltageLifetimeHistogram",
            SubIndexOfFirstBin = HistogramLayout.SubIndexOfFirstBin,
            NumberOfBins = HistogramLayout.NumberOfBins,
            CyclicUpdateTimeMs = HistogramLayout.CyclicUpdateTimeMs,
            Unit = Unit.Volt,
            Title = "Power supply voltage",
        };
        return builder;
    }
}

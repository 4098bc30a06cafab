/*
 * Defines the power supply voltage lifetime histogram through its builder. The builder creates
 * this class by its constructor, sets title and the volt unit, and reads bins from sub-index 5 on.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// The power supply voltage lifetime histogram: the bins of V_PowerSupplyVoltageLifetimeHistogram after its range start and end (sub-indices 3
/// and 4, the range parameters beside it).
/// </summary>
public class PowerSupplyVoltageLifetimeHistogramParameterSet : HistogramParameterSetBase, IPowerSupplyVoltageLifetimeHistogramParameterSet
{
    /// <summary>
    /// Activator passes variable id, first bin, bin count and cycle in this order, so this
    /// signature must keep it.
    /// </summary>
    public PowerSupplyVoltageLifetimeHistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins, int cyclicUpdateTimeMs)
        : base(variableId, subIndexOfFirstBin, numberOfBins, cyclicUpdateTimeMs)
    {
    }

    public static IHistogramParameterSetBuilder GetBuilder()
    {
        // NumberOfBins stays 0, so every sub-index from 5 until the variable ends is a bin,
        // refreshed every 1000 ms.
        var builder = new HistogramParameterSetBuilder<PowerSupplyVoltageLifetimeHistogramParameterSet>
        {
            Id = "V_PowerSupplyVoltageLifetimeHistogram",
            SubIndexOfFirstBin = 5,
            CyclicUpdateTimeMs = 1000,
            Title = "Power supply voltage",
            Unit = Unit.Volt
        };
        // No reset command type is set, so ResetDataCommand is never filled in after build.
        return builder;
    }
}

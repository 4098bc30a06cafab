/*
 * Defines the device temperature lifetime histogram by the builder it hands out. The builder
 * creates this class through its constructor and fills in title and unit, with the bins read from
 * sub-index 5 on.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// The device temperature lifetime histogram: the bins of V_DeviceTemperatureLifetimeHistogram after its range start and end (sub-indices 3
/// and 4, the range parameters beside it).
/// </summary>
public class DeviceTemperatureLifetimeHistogramParameterSet : HistogramParameterSetBase, IDeviceTemperatureLifetimeHistogramParameterSet
{
    /// <summary>
    /// The builder calls this through Activator with variable id, first bin, bin count and cycle,
    /// so this parameter order must stay.
    /// </summary>
    public DeviceTemperatureLifetimeHistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins, int cyclicUpdateTimeMs)
        : base(variableId, subIndexOfFirstBin, numberOfBins, cyclicUpdateTimeMs)
    {
    }

    public static IHistogramParameterSetBuilder GetBuilder()
    {
        // NumberOfBins stays 0, so every sub-index from 5 on until the variable ends becomes a
        // bin, refreshed every 1000 ms.
        var builder = new HistogramParameterSetBuilder<DeviceTemperatureLifetimeHistogramParameterSet>
        {
            Id = "V_DeviceTemperatureLifetimeHistogram",
            SubIndexOfFirstBin = 5,
            CyclicUpdateTimeMs = 1000,
            Title = "Device temperature",
            Unit = Unit.Celsius
        };
        // No reset command type is set, so SetResetDataCommandAfterBuild leaves ResetDataCommand
        // null.
        return builder;
    }
}

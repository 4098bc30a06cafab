using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// The device temperature over the device's lifetime; it is not reset.
/// </summary>
public class DeviceTemperatureLifetimeHistogramParameterSet : HistogramParameterSet, IDeviceTemperatureLifetimeHistogramParameterSet
{
    public DeviceTemperatureLifetimeHistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins) : base(variableId, subIndexOfFirstBin, numberOfBins)
    {
    }

    public static IHistogramParameterSetBuilder GetBuilder()
    {
        var builder = new HistogramParameterSetBuilder<DeviceTemperatureLifetimeHistogramParameterSet>
        {
            Id = "V_DeviceTemperatureLifetimeHistogram",
            SubIndexOfFirstBin = HistogramLayout.SubIndexOfFirstBin,
            NumberOfBins = HistogramLayout.NumberOfBins,
            CyclicUpdateTimeMs = HistogramLayout.CyclicUpdateTimeMs,
            Unit = Unit.Celsius,
            Title = "Device temperature",
        };
        return builder;
    }
}

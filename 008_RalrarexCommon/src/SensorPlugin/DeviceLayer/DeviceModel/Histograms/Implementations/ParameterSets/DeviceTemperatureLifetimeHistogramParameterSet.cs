using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets
{
    /// <summary>
    /// The device temperature over the device's lifetime: the histogram record V_DeviceTemperatureLifetimeHistogram, whose bins follow its range start (sub-index 3) and end
    /// (sub-index 4), which the histogram range parameters read. No refresh interval is named: it is
    /// read when asked (ForceUpdate).
    /// </summary>
    public interface IDeviceTemperatureLifetimeHistogramParameterSet : IHistogramParameterSet
    {
    }

    public class DeviceTemperatureLifetimeHistogramParameterSet : HistogramParameterSet, IDeviceTemperatureLifetimeHistogramParameterSet
    {
        public static IHistogramParameterSetBuilder GetBuilder()
        {
            return new HistogramParameterSetBuilder<DeviceTemperatureLifetimeHistogramParameterSet>
            {
                Id = "V_DeviceTemperatureLifetimeHistogram",
                SubIndexOfFirstBin = 5,
                Title = "Device temperature",
                Unit = Unit.Celsius
            };
        }
    }
}

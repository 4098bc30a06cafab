using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets
{
    /// <summary>
    /// The power supply voltage over the device's lifetime: the histogram record V_PowerSupplyVoltageLifetimeHistogram, whose bins follow its range start (sub-index 3) and end
    /// (sub-index 4), which the histogram range parameters read. No refresh interval is named: it is
    /// read when asked (ForceUpdate).
    /// </summary>
    public interface IPowerSupplyVoltageLifetimeHistogramParameterSet : IHistogramParameterSet
    {
    }

    public class PowerSupplyVoltageLifetimeHistogramParameterSet : HistogramParameterSet, IPowerSupplyVoltageLifetimeHistogramParameterSet
    {
        public static IHistogramParameterSetBuilder GetBuilder()
        {
            return new HistogramParameterSetBuilder<PowerSupplyVoltageLifetimeHistogramParameterSet>
            {
                Id = "V_PowerSupplyVoltageLifetimeHistogram",
                SubIndexOfFirstBin = 5,
                Title = "Power supply voltage",
                Unit = Unit.Volt
            };
        }
    }
}

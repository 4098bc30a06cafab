using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.BinIntervals;

/// <summary>
/// The borders of the speed lifetime histogram's bins (plugin 033): every sub-index of V_PV2_HistBinIntervals.
/// </summary>
public class SpeedLifetimeHistogramBinIntervals(string variableId, int firstSubIndex, int numberOfSubVariables)
    : HistogramBinIntervalsBase(variableId, firstSubIndex, numberOfSubVariables), ISpeedLifetimeHistogramBinIntervals
{
    public static IHistogramBinIntervalsBuilder GetBuilder()
    {
        return new HistogramBinIntervalsBuilder<SpeedLifetimeHistogramBinIntervals>
        {
            VariableId = "V_PV2_HistBinIntervals",
            FirstSubIndex = 1
        };
    }
}

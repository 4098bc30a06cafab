/*
 * Supplies the builder whose Build creates these bin intervals through the primary constructor,
 * passing the variable id, first sub-index and number of sub-variables in that order.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.BinIntervals;

/// <summary>
/// The borders of the working distance histogram's bins (plugin 033): every sub-index of V_WorkingDistanceHistBinIntervals.
/// </summary>
public class WorkingDistanceHistogramBinIntervals(string variableId, int firstSubIndex, int numberOfSubVariables)
    : HistogramBinIntervalsBase(variableId, firstSubIndex, numberOfSubVariables), IWorkingDistanceHistogramBinIntervals
{
    public static IHistogramBinIntervalsBuilder GetBuilder()
    {
        // NumberOfSubVariables is left at its default 0, which Build hands to the constructor
        // unchanged.
        return new HistogramBinIntervalsBuilder<WorkingDistanceHistogramBinIntervals>
        {
            VariableId = "V_WorkingDistanceHistBinIntervals",
            FirstSubIndex = 1
        };
    }
}

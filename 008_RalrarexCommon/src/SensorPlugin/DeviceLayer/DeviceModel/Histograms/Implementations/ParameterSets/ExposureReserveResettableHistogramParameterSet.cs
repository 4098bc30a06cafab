/*
 * Defines the resettable exposure reserve histogram through its builder, with a fixed count of 20
 * bins and a reset command resolved after the commands are built.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// The resettable exposure reserve histogram; the exposure reserve histogram reset clears it.
/// </summary>
public class ExposureReserveResettableHistogramParameterSet : HistogramParameterSetBase, IExposureReserveResettableHistogramParameterSet
{
    /// <summary>
    /// Activator passes variable id, first bin, bin count and cycle in this order.
    /// </summary>
    public ExposureReserveResettableHistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins, int cyclicUpdateTimeMs)
        : base(variableId, subIndexOfFirstBin, numberOfBins, cyclicUpdateTimeMs)
    {
    }

    public static IHistogramParameterSetBuilder GetBuilder()
    {
        // Twenty bins from sub-index 5 means sub-indices 5 to 24. If any one is missing,
        // AssignDevice throws InvalidDeviceModelException.
        var builder = new HistogramParameterSetBuilder<ExposureReserveResettableHistogramParameterSet>
        {
            Id = "V_ExposureReserveResetableHistogram",
            SubIndexOfFirstBin = 5,
            NumberOfBins = 20,
            CyclicUpdateTimeMs = 1000,
            Unit = Unit.Percentage,
            Title = "Exposure reserve",
        };
        // The reset is named by an interface; the container's GetCommand resolves it.
        builder.SetResetDataCommandType<IExposureReserveHistogramResetCommand>();
        return builder;
    }
}

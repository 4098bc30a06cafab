/*
 * Lets a builder's bin count be set inside a fluent chain by handing the same builder back.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;

public static class HistogramParameterSetBuilderExtensions
{
    public static IHistogramParameterSetBuilder WithNumberOfBins(this IHistogramParameterSetBuilder builder, int numberOfBins)
    {
        builder.NumberOfBins = numberOfBins;
        return builder;
    }
}

/*
 * Attaches a builder for the histogram parameter set type given as T and returns it for
 * configuration.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public interface IHistogramParameterSetBuilderContainer
{
    IHistogramParameterSetBuilder
        AttachHistogramParameterSetBuilderForType<T>() where T : IHistogramParameterSet;
}

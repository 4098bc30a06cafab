/*
 * Attaches a builder for the histogram bin intervals type given as T and returns it for
 * configuration.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public interface IHistogramBinIntervalsBuilderContainer
{
    IHistogramBinIntervalsBuilder
        AttachHistogramBinIntervalsBuilderForType<T>() where T : IHistogramBinIntervals;
}

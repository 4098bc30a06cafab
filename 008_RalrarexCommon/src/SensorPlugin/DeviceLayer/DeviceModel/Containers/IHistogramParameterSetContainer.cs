/*
 * Type-keyed access to histogram parameter sets: get one, test for presence, or attach a builder.
 * Unlike the bin intervals container, it offers no way to list all sets.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public interface IHistogramParameterSetContainer
{
    T GetHistogramParameterSet<T>() where T : IHistogramParameterSet;
    bool HasHistogramParameterSet<T>() where T : IHistogramParameterSet;
    IHistogramParameterSetBuilder AttachHistogramParameterSet<T>() where T : IHistogramParameterSet;
}

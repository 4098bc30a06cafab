/*
 * Type-keyed access to histogram bin intervals. Get returns one instance, Has tests for presence,
 * and GetAll yields every attached one. Attach hands back a builder rather than the built item.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public interface IHistogramBinIntervalsContainer
{
    T GetHistogramBinIntervals<T>() where T : IHistogramBinIntervals;
    bool HasHistogramBinIntervals<T>() where T : IHistogramBinIntervals;
    IHistogramBinIntervalsBuilder AttachHistogramBinIntervals<T>() where T : IHistogramBinIntervals;
    IEnumerable<IHistogramBinIntervals> GetAllHistogramBinIntervals();
}

using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
/// <remarks>
/// Used for sensor parameters that implement the interface <see cref="IHaveDependentHistogramBinIntervals"/>
/// Dealing with the use-case when histogram bin intervals are dependent on a sensor parameter when the parameter is written
/// to the device.
/// </remarks>
public interface IHaveDependentHistogramBinIntervals : IManagedDeviceItem
{
    /// <summary>
    /// Histogram bin intervals that depend on this parameter and must be handled when it is written
    /// to the device.
    /// </summary>
    IList<IHistogramBinIntervals> DependentHistogramBinIntervals { get; }

    /// <summary>
    /// Registers one more dependent interval set; the list is not required to reject duplicates.
    /// </summary>
    void AddDependentHistogramBinIntervals(IHistogramBinIntervals histogramBinIntervals);
}

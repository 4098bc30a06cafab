using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

/// <summary>
/// Device model key of the resettable distance histogram.
/// </summary>
public interface IDistanceResettableHistogramParameterSet : IHistogramParameterSet
{
}

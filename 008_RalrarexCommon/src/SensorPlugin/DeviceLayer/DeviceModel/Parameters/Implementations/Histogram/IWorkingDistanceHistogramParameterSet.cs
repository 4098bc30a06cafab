using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

/// <summary>
/// Device model key of the working distance histogram set.
/// </summary>
public interface IWorkingDistanceHistogramParameterSet : IHistogramParameterSet
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

/// <summary>
/// Device model key of the device temperature lifetime histogram.
/// </summary>
public interface IDeviceTemperatureLifetimeHistogramParameterSet : IHistogramParameterSet
{
}

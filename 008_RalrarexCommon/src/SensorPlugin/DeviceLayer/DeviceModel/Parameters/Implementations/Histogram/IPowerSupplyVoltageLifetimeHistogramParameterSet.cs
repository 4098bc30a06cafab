using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

/// <summary>
/// Device model key of the power supply voltage lifetime histogram.
/// </summary>
public interface IPowerSupplyVoltageLifetimeHistogramParameterSet : IHistogramParameterSet
{
}

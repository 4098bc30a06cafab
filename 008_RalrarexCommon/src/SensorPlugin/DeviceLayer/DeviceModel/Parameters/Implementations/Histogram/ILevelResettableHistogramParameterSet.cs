using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

/// <summary>
/// Device model key of the resettable level histogram.
/// </summary>
public interface ILevelResettableHistogramParameterSet : IHistogramParameterSet
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

/// <summary>
/// The resettable velocity histogram, beside the resettable distance one.
/// </summary>
public interface IVelocityResettableHistogramParameterSet : IHistogramParameterSet
{
}

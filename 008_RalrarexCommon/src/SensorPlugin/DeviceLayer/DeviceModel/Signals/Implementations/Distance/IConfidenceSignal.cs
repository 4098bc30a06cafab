using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;

/// <summary>
/// Device model key and typed access for the confidence of a measured distance (plugin 056's
/// detected objects, ground and canopy).
/// </summary>
public interface IConfidenceSignal : INumericSignal
{
}

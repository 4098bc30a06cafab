using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Distance;

/// <summary>
/// The distance of the first (strongest) peak, as the RR30 plugin's peaks chart and group read it.
/// </summary>
public interface IPeak0DistanceSignal : INumericSignal
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Distance;

/// <summary>
/// Device model key and typed access for <see cref="Peak3DistanceSignal"/>.
/// </summary>
public interface IPeak3DistanceSignal : INumericSignal
{
}

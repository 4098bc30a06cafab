using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Speed;

/// <summary>
/// Device model key and typed access for the speed of a detected object (plugin 056).
/// </summary>
public interface ISpeedSignal : INumericSignal
{
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of the LED state signal.
/// </summary>
public interface IHOGLEDStateSignal : IStateSignal
{
}

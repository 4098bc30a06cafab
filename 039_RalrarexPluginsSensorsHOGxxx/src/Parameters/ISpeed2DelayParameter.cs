namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of the speed 2 delay.
/// </summary>
public interface ISpeed2DelayParameter : ISpeedDelayParameter
{
}

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of the speed 1 delay.
/// </summary>
public interface ISpeed1DelayParameter : ISpeedDelayParameter
{
}

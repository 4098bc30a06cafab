namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of the speed 3 delay.
/// </summary>
public interface ISpeed3DelayParameter : ISpeedDelayParameter
{
}

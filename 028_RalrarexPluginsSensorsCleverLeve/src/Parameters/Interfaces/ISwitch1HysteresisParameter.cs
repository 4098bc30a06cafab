
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 1's hysteresis.
/// </summary>
public interface ISwitch1HysteresisParameter : IHysteresisLongParameter
{
}

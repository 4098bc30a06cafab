
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 2's hysteresis.
/// </summary>
public interface ISwitch2HysteresisParameter : IHysteresisLongParameter
{
}

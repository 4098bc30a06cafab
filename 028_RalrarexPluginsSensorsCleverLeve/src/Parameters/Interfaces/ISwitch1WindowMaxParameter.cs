
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 1's upper window point.
/// </summary>
public interface ISwitch1WindowMaxParameter : ISwitchTriggerParameter
{
}

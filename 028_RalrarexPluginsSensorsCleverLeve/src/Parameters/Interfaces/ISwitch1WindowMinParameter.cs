
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 1's lower window point.
/// </summary>
public interface ISwitch1WindowMinParameter : ISwitchTriggerParameter
{
}


namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 2's lower window point.
/// </summary>
public interface ISwitch2WindowMinParameter : ISwitchTriggerParameter
{
}
